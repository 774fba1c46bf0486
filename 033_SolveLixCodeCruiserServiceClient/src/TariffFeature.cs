/*
 * Seals CodeBehindTariffFeature as a serializable TariffFeature that adds no fields. Clone copies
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
    public sealed class TariffFeature : CodeBehindTariffFeature
    {
        public TariffFeature()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; the base constructor copies whatever it holds.
        /// </summary>
        private TariffFeature(TariffFeature origin) : base(origin) {}

        // Clone
        public override TariffFeature Clone()
        {
            return new TariffFeature(this);
        }

    }
}
