/*
 * Seals CodeBehindLeadQuery as a serializable LeadQuery without new members. Clone uses a private
 * copy constructor that hands the source to the base type.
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
    public sealed class LeadQuery : CodeBehindLeadQuery
    {
        public LeadQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; all field copying is left to the base constructor.
        /// </summary>
        private LeadQuery(LeadQuery origin) : base(origin) {}

        // Clone
        public override LeadQuery Clone()
        {
            return new LeadQuery(this);
        }

    }
}
