/*
 * Closes CodeBehindTicket as a sealed, serializable Ticket with no state of its own. Clone copies
 * through a private constructor that forwards the source to the base.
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
    public sealed class Ticket : CodeBehindTicket
    {
        public Ticket()
        { }

        /// <summary>
        /// Only Clone calls this; all copying is left to the base constructor.
        /// </summary>
        private Ticket(Ticket origin) : base(origin) {}

        // Clone
        public override Ticket Clone()
        {
            return new Ticket(this);
        }

    }
}
