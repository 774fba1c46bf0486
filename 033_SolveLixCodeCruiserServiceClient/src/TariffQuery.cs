/*
 * Seals CodeBehindTariffQuery as a serializable TariffQuery that declares no fields. Clone uses a
 * private copy constructor that passes the instance to the base.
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
    public sealed class TariffQuery : CodeBehindTariffQuery
    {
        public TariffQuery()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; the base constructor copies from origin.
        /// </summary>
        private TariffQuery(TariffQuery origin) : base(origin) {}

        // Clone
        public override TariffQuery Clone()
        {
            return new TariffQuery(this);
        }

    }
}
