/*
 * Closes CodeBehindPaymentStatus as a sealed, serializable PaymentStatus without added members.
 * Clone copies through a private constructor that passes the source to the base.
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
    public sealed class PaymentStatus : CodeBehindPaymentStatus
    {
        public PaymentStatus()
        { }

        /// <summary>
        /// Private, so copies come only from Clone; the base constructor handles any fields.
        /// </summary>
        private PaymentStatus(PaymentStatus origin) : base(origin) {}

        // Clone
        public override PaymentStatus Clone()
        {
            return new PaymentStatus(this);
        }

    }
}
