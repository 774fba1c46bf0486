/*
 * Seals CodeBehindPromoQuery as a serializable PromoQuery with no extra state. Clone goes through
 * a private copy constructor that hands the source to the base.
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
    public sealed class PromoQuery : CodeBehindPromoQuery
    {
        public PromoQuery()
        { }

        /// <summary>
        /// Private, so Clone is the only copy path; origin passes straight to the base.
        /// </summary>
        private PromoQuery(PromoQuery origin) : base(origin) {}

        // Clone
        public override PromoQuery Clone()
        {
            return new PromoQuery(this);
        }

    }
}
