/*
 * Seals CodeBehindTicketCommentQuery as a serializable TicketCommentQuery that declares no fields.
 * Clone copies through a private constructor that forwards the instance to the base type.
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
    public sealed class TicketCommentQuery : CodeBehindTicketCommentQuery
    {
        public TicketCommentQuery()
        { }

        /// <summary>
        /// Only Clone can reach this; the base constructor receives origin and does any field
        /// copying.
        /// </summary>
        private TicketCommentQuery(TicketCommentQuery origin) : base(origin) {}

        // Clone
        public override TicketCommentQuery Clone()
        {
            return new TicketCommentQuery(this);
        }

    }
}
