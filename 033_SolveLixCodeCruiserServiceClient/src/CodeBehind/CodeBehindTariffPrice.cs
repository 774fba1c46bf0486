/*
 * Holds a tariff price as an editable client data object keyed by an integer Id. It stores the
 * tariff, period, currency and default payment agent it refers to by id, and the decimal price
 * itself. Unlike the query classes beside it, its display and message texts come from
 * ObjectResources, and every property carries a RequiredValidator that names a per-property
 * message resource. New instances come from the factory with only Id set, copies come from the
 * protected copy constructor, and all writes go through the inherited SetMemberAndMarkChanged
 * under the property name.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// The debugger shows an instance as TariffPrice followed by its Id, and Id is the OData client
    /// key.
    /// </summary>
    [global::System.Serializable]
    [DebuggerDisplay("TariffPrice {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffPrice : ClassicDataObject<int, TariffPrice>
    {
        private int _currencyId;
        private int _defaultPaymentAgentId;
        private int _periodId;
        /// <summary>
        /// The field is decimal rather than double, so amounts such as 9.99 are held exactly in
        /// base ten.
        /// </summary>
        private decimal _price;
        private int _tariffId;

        /// <summary>
        /// Every id and the price start at 0. CreateTariffPrice(5) gives Id 5 with CurrencyId,
        /// DefaultPaymentAgentId, PeriodId, Price and TariffId all 0.
        /// </summary>
        public static TariffPrice CreateTariffPrice(int id)
        {
            return new TariffPrice { Id = id };
        }

        protected CodeBehindTariffPrice()
        {
        }

        /// <summary>
        /// All five backing fields are copied one by one. A field added later and left out here
        /// keeps its default in the copy.
        /// </summary>
        protected CodeBehindTariffPrice(TariffPrice origin) : base(origin)
        {
            this._currencyId = origin._currencyId;
            this._defaultPaymentAgentId = origin._defaultPaymentAgentId;
            this._periodId = origin._periodId;
            this._price = origin._price;
            this._tariffId = origin._tariffId;
        }

        /// <summary>
        /// The message resource name follows the pattern TariffPrice_&lt;property&gt;_RequiredMsg,
        /// which is the display key below it plus a suffix. The same pattern repeats on the other
        /// four properties.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPrice_CurrencyId_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPrice_CurrencyId")]
        public virtual int CurrencyId
        {
            [DebuggerStepThrough]
            get { return _currencyId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _currencyId, value, "CurrencyId"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPrice_DefaultPaymentAgentId_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPrice_DefaultPaymentAgentId")]
        public virtual int DefaultPaymentAgentId
        {
            [DebuggerStepThrough]
            get { return _defaultPaymentAgentId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _defaultPaymentAgentId, value, "DefaultPaymentAgentId"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPrice_PeriodId_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPrice_PeriodId")]
        public virtual int PeriodId
        {
            [DebuggerStepThrough]
            get { return _periodId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _periodId, value, "PeriodId"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPrice_Price_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPrice_Price")]
        public virtual decimal Price
        {
            [DebuggerStepThrough]
            get { return _price; }
            // This class adds no range check on the amount before handing it to the base call.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _price, value, "Price"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), MessageTemplateResourceName = "TariffPrice_TariffId_RequiredMsg")]
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources), Name = "TariffPrice_TariffId")]
        public virtual int TariffId
        {
            [DebuggerStepThrough]
            get { return _tariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffId, value, "TariffId"); }
        }
    }
}
