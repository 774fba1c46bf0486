/*
 * Seals CodeBehindPaymentByMonthQuery as a serializable PaymentByMonthQuery that declares no
 * fields. Clone uses a private copy constructor that passes the source on to the base.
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
    public sealed class PaymentByMonthQuery : CodeBehindPaymentByMonthQuery
    {
        public PaymentByMonthQuery()
        { }

        /// <summary>
        /// Private, so outside code copies only through Clone; field copying is left to the base
        /// constructor.
        /// </summary>
        private PaymentByMonthQuery(PaymentByMonthQuery origin) : base(origin) {}

        // Clone
        public override PaymentByMonthQuery Clone()
        {
            return new PaymentByMonthQuery(this);
        }

    }
}
