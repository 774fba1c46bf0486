/*
 * Seals CodeBehindTariff as a serializable Tariff without added members. Clone builds the copy
 * through a private constructor that forwards to the base.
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
    public sealed class Tariff : CodeBehindTariff
    {
        public Tariff()
        { }

        /// <summary>
        /// Only Clone calls this; all field copying is the base constructor's job.
        /// </summary>
        private Tariff(Tariff origin) : base(origin) {}

        // Clone
        public override Tariff Clone()
        {
            return new Tariff(this);
        }

    }
}
