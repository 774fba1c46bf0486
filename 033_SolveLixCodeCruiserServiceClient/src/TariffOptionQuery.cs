/*
 * Seals CodeBehindTariffOptionQuery as a serializable TariffOptionQuery with no extra state. Clone
 * copies through a private constructor that forwards the source to the base type.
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
    public sealed class TariffOptionQuery : CodeBehindTariffOptionQuery
    {
        public TariffOptionQuery()
        { }

        /// <summary>
        /// Private, so outside code copies only through Clone; field copying is left to the base
        /// constructor.
        /// </summary>
        private TariffOptionQuery(TariffOptionQuery origin) : base(origin) {}

        // Clone
        public override TariffOptionQuery Clone()
        {
            return new TariffOptionQuery(this);
        }

    }
}
