/*
 * Seals CodeBehindPayment as a serializable Payment that adds no fields. Clone copies through a
 * private constructor that passes the instance to the base.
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
    public sealed class Payment : CodeBehindPayment
    {
        public Payment()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; the base constructor does any copying.
        /// </summary>
        private Payment(Payment origin) : base(origin) {}

        // Clone
        public override Payment Clone()
        {
            return new Payment(this);
        }

    }
}
