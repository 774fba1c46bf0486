/*
 * Seals CodeBehindUserTariffQuery as a serializable UserTariffQuery that adds no state. Clone
 * copies through a private constructor that forwards the instance to the base type.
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
    public sealed class UserTariffQuery : CodeBehindUserTariffQuery
    {
        public UserTariffQuery()
        { }

        /// <summary>
        /// Private, so outside code copies only through Clone; field copying is done by the base
        /// constructor.
        /// </summary>
        private UserTariffQuery(UserTariffQuery origin) : base(origin) {}

        // Clone
        public override UserTariffQuery Clone()
        {
            return new UserTariffQuery(this);
        }

    }
}
