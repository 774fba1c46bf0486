/*
 * Seals CodeBehindUserQuery as a serializable UserQuery that adds no fields. Clone builds the copy
 * through a private constructor that forwards the source to the base.
 */
using System;

using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind;
using SolveLix.CodeCruiser.Service.Contracts;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects
{
    [Serializable]
    public sealed class UserQuery : CodeBehindUserQuery
    {
        public UserQuery()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; copying happens in the base constructor.
        /// </summary>
        private UserQuery(UserQuery origin) : base(origin) {}

        // Clone
        public override UserQuery Clone()
        {
            return new UserQuery(this);
        }

    }
}
