/*
 * Closes CodeBehindTariffFeatureQuery as a sealed, serializable TariffFeatureQuery that declares
 * no fields. Clone uses a private copy constructor that passes the instance on to the base.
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
    public sealed class TariffFeatureQuery : CodeBehindTariffFeatureQuery
    {
        public TariffFeatureQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; origin is handed unchanged to the base constructor, which
        /// does any copying.
        /// </summary>
        private TariffFeatureQuery(TariffFeatureQuery origin) : base(origin) {}

        // Clone
        public override TariffFeatureQuery Clone()
        {
            return new TariffFeatureQuery(this);
        }

    }
}
