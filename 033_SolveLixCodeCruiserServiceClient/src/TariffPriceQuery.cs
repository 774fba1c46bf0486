/*
 * Closes CodeBehindTariffPriceQuery as a sealed, serializable TariffPriceQuery without members of
 * its own. Clone copies through a private constructor that forwards to the base.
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
    public sealed class TariffPriceQuery : CodeBehindTariffPriceQuery
    {
        public TariffPriceQuery()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; origin goes straight to the base constructor.
        /// </summary>
        private TariffPriceQuery(TariffPriceQuery origin) : base(origin) {}

        // Clone
        public override TariffPriceQuery Clone()
        {
            return new TariffPriceQuery(this);
        }

    }
}
