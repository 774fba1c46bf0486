/*
 * Seals CodeBehindPaymentQuery as a serializable PaymentQuery with no state of its own. Clone
 * builds the copy with a private constructor that forwards to the base.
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
    public sealed class PaymentQuery : CodeBehindPaymentQuery
    {
        public PaymentQuery()
        { }

        /// <summary>
        /// Only Clone can call this; origin is handed unchanged to the base constructor.
        /// </summary>
        private PaymentQuery(PaymentQuery origin) : base(origin) {}

        // Clone
        public override PaymentQuery Clone()
        {
            return new PaymentQuery(this);
        }

    }
}
