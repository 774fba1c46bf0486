/*
 * Seals CodeBehindSupportTeamQuery as a serializable SupportTeamQuery that declares no fields.
 * Clone copies through a private constructor that forwards the instance to the base.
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
    public sealed class SupportTeamQuery : CodeBehindSupportTeamQuery
    {
        public SupportTeamQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; copying is left entirely to the base constructor.
        /// </summary>
        private SupportTeamQuery(SupportTeamQuery origin) : base(origin) {}

        // Clone
        public override SupportTeamQuery Clone()
        {
            return new SupportTeamQuery(this);
        }

    }
}
