/*
 * Seals CodeBehindCurrency as a serializable Currency that declares no fields. Clone copies it
 * through a private constructor that passes the source on to the base.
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
    public sealed class Currency : CodeBehindCurrency
    {
        public Currency()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; any copying of fields happens in the base
        /// constructor.
        /// </summary>
        private Currency(Currency origin) : base(origin) {}

        // Clone
        public override Currency Clone()
        {
            return new Currency(this);
        }

    }
}
