/*
 * Seals CodeBehindTariffPromo as a serializable TariffPromo that adds no state. Clone copies it
 * through a private constructor that hands the source to the base.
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
    public sealed class TariffPromo : CodeBehindTariffPromo
    {
        public TariffPromo()
        { }

        /// <summary>
        /// Only Clone can reach this; any field copying happens in the base constructor.
        /// </summary>
        private TariffPromo(TariffPromo origin) : base(origin) {}

        // Clone
        public override TariffPromo Clone()
        {
            return new TariffPromo(this);
        }

    }
}
