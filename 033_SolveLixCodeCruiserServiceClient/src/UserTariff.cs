/*
 * Closes CodeBehindUserTariff as a sealed, serializable UserTariff that declares no fields. Clone
 * copies through a private constructor that forwards to the base.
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
    public sealed class UserTariff : CodeBehindUserTariff
    {
        public UserTariff()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; the base constructor does any copying.
        /// </summary>
        private UserTariff(UserTariff origin) : base(origin) {}

        // Clone
        public override UserTariff Clone()
        {
            return new UserTariff(this);
        }

    }
}
