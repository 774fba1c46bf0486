/*
 * Closes CodeBehindUserBuildTaskQuery as a sealed, serializable UserBuildTaskQuery with no extra
 * state. Clone copies through a private constructor that passes the instance on to the base.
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
    public sealed class UserBuildTaskQuery : CodeBehindUserBuildTaskQuery
    {
        public UserBuildTaskQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; all field copying is left to the base constructor, which
        /// receives origin as is.
        /// </summary>
        private UserBuildTaskQuery(UserBuildTaskQuery origin) : base(origin) {}

        // Clone
        public override UserBuildTaskQuery Clone()
        {
            return new UserBuildTaskQuery(this);
        }

    }
}
