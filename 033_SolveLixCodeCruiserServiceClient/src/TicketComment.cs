/*
 * Seals CodeBehindTicketComment as a serializable TicketComment without extra members. Clone
 * builds the copy through a private constructor that passes the source to the base.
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
    public sealed class TicketComment : CodeBehindTicketComment
    {
        public TicketComment()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; origin is handed straight to the base.
        /// </summary>
        private TicketComment(TicketComment origin) : base(origin) {}

        // Clone
        public override TicketComment Clone()
        {
            return new TicketComment(this);
        }

    }
}
