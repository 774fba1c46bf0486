/*
 * Holds a flattened tariff-price query row as a client data object keyed by an integer Id. It
 * carries the tariff and period ids and the price amount, next to display names for the currency,
 * payment agent, period and tariff, plus two preformatted strings, PeriodAndPrice and
 * TariffPeriodAndPrice. The class only stores these values: no property computes a name or a
 * combined string from the others, so each holds whatever was last assigned. The factory sets only
 * Id, and the copy constructor duplicates all nine fields after the base constructor takes the
 * origin. Each setter routes through the inherited SetMemberAndMarkChanged with its property name.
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
    [global::System.Serializable]
    [DebuggerDisplay("TariffPriceQuery {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffPriceQuery : ClassicDataObject<int, TariffPriceQuery>
    {
        /// <summary>
        /// The name fields hold text alongside the id fields, and nothing here keeps, for example,
        /// Tariff_Name in step with a changed TariffId.
        /// </summary>
        private string _currency_Name;
        private string _paymentAgent_Name;
        private string _period_Name;
        /// <summary>
        /// The combined strings are stored, not built, so setting Price leaves PeriodAndPrice
        /// unchanged.
        /// </summary>
        private string _periodAndPrice;
        private int _periodId;
        private decimal _price;
        private string _tariff_Name;
        private int _tariffId;
        private string _tariffPeriodAndPrice;

        /// <summary>
        /// Only Id is set here. CreateTariffPriceQuery(2) gives Id 2 with all six strings null,
        /// PeriodId 0, TariffId 0 and Price 0.
        /// </summary>
        public static TariffPriceQuery CreateTariffPriceQuery(int id)
        {
            return new TariffPriceQuery { Id = id };
        }

        protected CodeBehindTariffPriceQuery()
        {
        }

        /// <summary>
        /// Each of the nine backing fields is copied. Strings are shared by reference, which leaves
        /// the copy unaffected by later edits because .NET strings are immutable.
        /// </summary>
        protected CodeBehindTariffPriceQuery(TariffPriceQuery origin) : base(origin)
        {
            this._currency_Name = origin._currency_Name;
            this._paymentAgent_Name = origin._paymentAgent_Name;
            this._period_Name = origin._period_Name;
            this._periodAndPrice = origin._periodAndPrice;
            this._periodId = origin._periodId;
            this._price = origin._price;
            this._tariff_Name = origin._tariff_Name;
            this._tariffId = origin._tariffId;
            this._tariffPeriodAndPrice = origin._tariffPeriodAndPrice;
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_Currency_Name")]
        public virtual string Currency_Name
        {
            [DebuggerStepThrough]
            get { return _currency_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _currency_Name, value, "Currency_Name"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_PaymentAgent_Name")]
        public virtual string PaymentAgent_Name
        {
            [DebuggerStepThrough]
            get { return _paymentAgent_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentAgent_Name, value, "PaymentAgent_Name"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_Period_Name")]
        public virtual string Period_Name
        {
            [DebuggerStepThrough]
            get { return _period_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _period_Name, value, "Period_Name"); }
        }

        /// <summary>
        /// Display names come from QueryResources under keys of the form
        /// TariffPriceQuery_&lt;property&gt;.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_PeriodAndPrice")]
        public virtual string PeriodAndPrice
        {
            [DebuggerStepThrough]
            get { return _periodAndPrice; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _periodAndPrice, value, "PeriodAndPrice"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_PeriodId")]
        public virtual int PeriodId
        {
            [DebuggerStepThrough]
            get { return _periodId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _periodId, value, "PeriodId"); }
        }

        /// <summary>
        /// This uses the same decimal type as TariffPrice.Price, so a value moved between the two
        /// needs no conversion.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_Price")]
        public virtual decimal Price
        {
            [DebuggerStepThrough]
            get { return _price; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _price, value, "Price"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_Tariff_Name")]
        public virtual string Tariff_Name
        {
            [DebuggerStepThrough]
            get { return _tariff_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariff_Name, value, "Tariff_Name"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_TariffId")]
        public virtual int TariffId
        {
            [DebuggerStepThrough]
            get { return _tariffId; }
            // Changing TariffId through this setter leaves Tariff_Name and TariffPeriodAndPrice as
            // they were.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffId, value, "TariffId"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffPriceQuery_TariffPeriodAndPrice")]
        public virtual string TariffPeriodAndPrice
        {
            [DebuggerStepThrough]
            get { return _tariffPeriodAndPrice; }
            // The literal repeats the property name, so keep it in step if the property is
            // renamed.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffPeriodAndPrice, value, "TariffPeriodAndPrice"); }
        }
    }
}
