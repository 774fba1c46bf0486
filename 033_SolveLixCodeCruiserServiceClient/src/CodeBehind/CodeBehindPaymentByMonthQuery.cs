/*
 * Holds one row of monthly payment totals on the client, keyed by a long Id: an amount plus the
 * year, month number, month name and a combined year-month string. CreatePaymentByMonthQuery
 * builds an instance with only the key, the copy constructor clones the five fields, and each
 * setter passes its field and name to SetMemberAndMarkChanged. Labels come from QueryResources,
 * and no property is required.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using DisplayAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Query-объект для построения графика доходов по месяцам
    /// </summary>
    [Serializable]
    [DebuggerDisplay("PaymentByMonthQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Key("Id")]
    public abstract class CodeBehindPaymentByMonthQuery: ClassicDataObject<long,PaymentByMonthQuery>
    {
    
        #region Fields
        
        /// <summary>
        /// Year and month appear in three forms: _year and _month as ints, _monthName and
        /// _yearMonth as strings. Nothing in this class derives one from another, so whoever fills
        /// the object must keep them consistent.
        /// </summary>
        private decimal _amount;
        private int _month;
        private string _monthName;
        private int _year;
        private string _yearMonth;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static PaymentByMonthQuery CreatePaymentByMonthQuery(long id)
        {
            // The amount, year and month stay 0, and both strings stay null, until they are set.
            return new PaymentByMonthQuery
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindPaymentByMonthQuery() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindPaymentByMonthQuery(PaymentByMonthQuery origin)
            : base(origin)
        {
            // Copies go straight to the fields, skipping the setters; a field added to the class
            // must be added here too.
            _amount = origin._amount;
            _month = origin._month;
            _monthName = origin._monthName;
            _year = origin._year;
            _yearMonth = origin._yearMonth;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Сумма
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentByMonthQuery_Amount")]
        public virtual decimal Amount
        {
            [DebuggerStepThrough]
            get {return _amount;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _amount, value, "Amount"); }
        }
        /// <summary>
        /// Месяц в году
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentByMonthQuery_Month")]
        public virtual int Month
        {
            // No range check is made: any int, such as 0 or 13, is stored as given.
            [DebuggerStepThrough]
            get {return _month;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _month, value, "Month"); }
        }
        /// <summary>
        /// Название месяца
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentByMonthQuery_MonthName")]
        public virtual string MonthName
        {
            [DebuggerStepThrough]
            get {return _monthName;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _monthName, value, "MonthName"); }
        }
        /// <summary>
        /// Год
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentByMonthQuery_Year")]
        public virtual int Year
        {
            [DebuggerStepThrough]
            get {return _year;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _year, value, "Year"); }
        }
        /// <summary>
        /// YYYYMM
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentByMonthQuery_YearMonth")]
        public virtual string YearMonth
        {
            // The summary gives the expected shape, but the setter accepts any string without
            // checking its length or digits.
            [DebuggerStepThrough]
            get {return _yearMonth;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _yearMonth, value, "YearMonth"); }
        }

        #endregion
        
    }
}
