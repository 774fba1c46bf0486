/*
 * Closes CodeBehindPaymentAgent as a sealed, serializable PaymentAgent with no extra state. Clone
 * goes through a private constructor that forwards the source to the base.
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
    public sealed class PaymentAgent : CodeBehindPaymentAgent
    {
        public PaymentAgent()
        { }

        /// <summary>
        /// Adds nothing to the copy; whatever the base constructor takes from origin makes up the
        /// clone.
        /// </summary>
        private PaymentAgent(PaymentAgent origin) : base(origin) {}

        // Clone
        public override PaymentAgent Clone()
        {
            return new PaymentAgent(this);
        }

    }
}
