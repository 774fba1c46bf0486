/*
 * Seals CodeBehindUserRoleQuery as a serializable UserRoleQuery without state of its own. Clone
 * copies through a private constructor that passes the source to the base.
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
    public sealed class UserRoleQuery : CodeBehindUserRoleQuery
    {
        public UserRoleQuery()
        { }

        /// <summary>
        /// Only Clone calls this; origin goes straight to the base constructor, which copies its
        /// fields.
        /// </summary>
        private UserRoleQuery(UserRoleQuery origin) : base(origin) {}

        // Clone
        public override UserRoleQuery Clone()
        {
            return new UserRoleQuery(this);
        }

    }
}
