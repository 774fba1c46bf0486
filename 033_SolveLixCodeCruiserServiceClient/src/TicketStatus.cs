/*
 * Seals CodeBehindTicketStatus as a serializable TicketStatus that adds no fields. Clone builds
 * the copy with a private constructor that forwards to the base.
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
    public sealed class TicketStatus : CodeBehindTicketStatus
    {
        public TicketStatus()
        { }

        /// <summary>
        /// Only Clone calls this; origin goes unchanged to the base constructor.
        /// </summary>
        private TicketStatus(TicketStatus origin) : base(origin) {}

        // Clone
        public override TicketStatus Clone()
        {
            return new TicketStatus(this);
        }

    }
}
