/*
 * Seals CodeBehindUserTariffFeatureQuery as a serializable UserTariffFeatureQuery with no added
 * members. Clone builds the copy through a private constructor that passes the source on to the
 * base.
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
    public sealed class UserTariffFeatureQuery : CodeBehindUserTariffFeatureQuery
    {
        public UserTariffFeatureQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; origin is handed unchanged to the base constructor, which
        /// does any field copying.
        /// </summary>
        private UserTariffFeatureQuery(UserTariffFeatureQuery origin) : base(origin) {}

        // Clone
        public override UserTariffFeatureQuery Clone()
        {
            return new UserTariffFeatureQuery(this);
        }

    }
}
