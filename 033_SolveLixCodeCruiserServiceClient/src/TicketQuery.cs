/*
 * Closes CodeBehindTicketQuery as a sealed, serializable TicketQuery with no added state. Clone
 * copies through a private constructor that passes the source to the base.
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
    public sealed class TicketQuery : CodeBehindTicketQuery
    {
        public TicketQuery()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; copying happens in the base constructor.
        /// </summary>
        private TicketQuery(TicketQuery origin) : base(origin) {}

        // Clone
        public override TicketQuery Clone()
        {
            return new TicketQuery(this);
        }

    }
}
