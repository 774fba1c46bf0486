/*
 * Seals CodeBehindTariffPrice as a serializable TariffPrice that declares no fields. Clone builds
 * the copy through a private constructor that passes the source to the base.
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
    public sealed class TariffPrice : CodeBehindTariffPrice
    {
        public TariffPrice()
        { }

        /// <summary>
        /// Only Clone calls this; the base constructor does all the copying.
        /// </summary>
        private TariffPrice(TariffPrice origin) : base(origin) {}

        // Clone
        public override TariffPrice Clone()
        {
            return new TariffPrice(this);
        }

    }
}
