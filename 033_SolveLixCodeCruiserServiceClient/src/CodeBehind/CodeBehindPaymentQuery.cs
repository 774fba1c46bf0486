/*
 * Holds a flattened payment row for display on the client, keyed by a long Id. It carries the
 * payment's own amount, dates and link ids, plus the names and user details of the linked agent,
 * status and user tariff, stored as plain strings and ints. CreatePaymentQuery builds an instance
 * with only the key, the protected copy constructor clones all thirteen fields, and every setter
 * passes its field and property name to SetMemberAndMarkChanged. Labels come from QueryResources,
 * and unlike the Payment entity no property carries a validator.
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
    /// Query-объект для отображения платежей
    /// </summary>
    [Serializable]
    [DebuggerDisplay("PaymentQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Key("Id")]
    public abstract class CodeBehindPaymentQuery: ClassicDataObject<long,PaymentQuery>
    {
    
        #region Fields
        
        /// <summary>
        /// Amount, CreateDate, PaymentAgentId, PaymentDate, PaymentStatusId and UserTariffId repeat
        /// the fields of Payment with the same types. The remaining fields carry values from
        /// related objects and are named by the path to them, joined with underscores.
        /// </summary>
        private decimal _amount;
        private DateTimeOffset _createDate;
        private int _paymentAgentId;
        /// <summary>
        /// _paymentAgent_Name is stored on its own and is not looked up from _paymentAgentId, so
        /// changing one does not change the other. The same holds for the status name and for the
        /// SysUser fields relative to their ids.
        /// </summary>
        private string _paymentAgent_Name;
        private DateTimeOffset? _paymentDate;
        private int _paymentStatusId;
        private string _paymentStatus_Name;
        private int _userTariffId;
        private int _userTariff_UserId;
        /// <summary>
        /// The three SysUser strings and _userTariff_UserId follow two steps along the links, first
        /// the tariff and then the user. Any of the strings stays null until set.
        /// </summary>
        private string _userTariff_SysUser_AccountName;
        private string _userTariff_SysUser_Description;
        private string _userTariff_SysUser_EMail;
        /// <summary>
        /// YearMonth is a string kept apart from CreateDate and PaymentDate; nothing here computes
        /// it from either.
        /// </summary>
        private string _yearMonth;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static PaymentQuery CreatePaymentQuery(long id)
        {
            // Every field other than Id is left at its default: 0 for the numbers and ids, null
            // for the strings and PaymentDate, and default(DateTimeOffset) for CreateDate.
            return new PaymentQuery
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindPaymentQuery() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindPaymentQuery(PaymentQuery origin)
            : base(origin)
        {
            // All thirteen fields are copied directly, bypassing the setters and their
            // SetMemberAndMarkChanged calls. A field added to the class must be added here too, or
            // clones will lose it.
            _amount = origin._amount;
            _createDate = origin._createDate;
            _paymentAgentId = origin._paymentAgentId;
            _paymentAgent_Name = origin._paymentAgent_Name;
            _paymentDate = origin._paymentDate;
            _paymentStatusId = origin._paymentStatusId;
            _paymentStatus_Name = origin._paymentStatus_Name;
            _userTariffId = origin._userTariffId;
            _userTariff_UserId = origin._userTariff_UserId;
            _userTariff_SysUser_AccountName = origin._userTariff_SysUser_AccountName;
            _userTariff_SysUser_Description = origin._userTariff_SysUser_Description;
            _userTariff_SysUser_EMail = origin._userTariff_SysUser_EMail;
            _yearMonth = origin._yearMonth;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Сумма
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_Amount")]
        public virtual decimal Amount
        {
            [DebuggerStepThrough]
            get {return _amount;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _amount, value, "Amount"); }
        }
        /// <summary>
        /// Дата создания
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get {return _createDate;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }
        /// <summary>
        /// Связь с платежной системой
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_PaymentAgentId")]
        public virtual int PaymentAgentId
        {
            [DebuggerStepThrough]
            get {return _paymentAgentId;}
            // Setting the id alone leaves PaymentAgent_Name unchanged, so a caller changing the
            // link must also set the name if the two are to match.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentAgentId, value, "PaymentAgentId"); }
        }
        /// <summary>
        /// Связь с платежной системой - Наименование
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_PaymentAgent_Name")]
        public virtual string PaymentAgent_Name
        {
            [DebuggerStepThrough]
            get {return _paymentAgent_Name;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentAgent_Name, value, "PaymentAgent_Name"); }
        }
        /// <summary>
        /// Дата оплаты
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_PaymentDate")]
        public virtual DateTimeOffset? PaymentDate
        {
            // Nullable like the entity's PaymentDate, so null stays a valid value.
            [DebuggerStepThrough]
            get {return _paymentDate;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentDate, value, "PaymentDate"); }
        }
        /// <summary>
        /// Связь со статусом платежа
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_PaymentStatusId")]
        public virtual int PaymentStatusId
        {
            [DebuggerStepThrough]
            get {return _paymentStatusId;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentStatusId, value, "PaymentStatusId"); }
        }
        /// <summary>
        /// Связь со статусом платежа - Наименование
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_PaymentStatus_Name")]
        public virtual string PaymentStatus_Name
        {
            [DebuggerStepThrough]
            get {return _paymentStatus_Name;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentStatus_Name, value, "PaymentStatus_Name"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_UserTariffId")]
        public virtual int UserTariffId
        {
            [DebuggerStepThrough]
            get {return _userTariffId;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariffId, value, "UserTariffId"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом - Связь с пользователем
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_UserTariff_UserId")]
        public virtual int UserTariff_UserId
        {
            // UserTariff_UserId is an int like UserTariffId and holds 0 until set.
            [DebuggerStepThrough]
            get {return _userTariff_UserId;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariff_UserId, value, "UserTariff_UserId"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом - Связь с пользователем - Учетная запись
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_UserTariff_SysUser_AccountName")]
        public virtual string UserTariff_SysUser_AccountName
        {
            [DebuggerStepThrough]
            get {return _userTariff_SysUser_AccountName;}
            // The literal repeats the full flattened property name, so a rename of the property
            // must be copied into it by hand.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariff_SysUser_AccountName, value, "UserTariff_SysUser_AccountName"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом - Связь с пользователем - Имя
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_UserTariff_SysUser_Description")]
        public virtual string UserTariff_SysUser_Description
        {
            [DebuggerStepThrough]
            get {return _userTariff_SysUser_Description;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariff_SysUser_Description, value, "UserTariff_SysUser_Description"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом - Связь с пользователем - Электронная почта
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_UserTariff_SysUser_EMail")]
        public virtual string UserTariff_SysUser_EMail
        {
            [DebuggerStepThrough]
            get {return _userTariff_SysUser_EMail;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariff_SysUser_EMail, value, "UserTariff_SysUser_EMail"); }
        }
        /// <summary>
        /// YYYYMM
        /// </summary>
        [Display(ResourceType=typeof(QueryResources), Name="PaymentQuery_YearMonth")]
        public virtual string YearMonth
        {
            [DebuggerStepThrough]
            get {return _yearMonth;}
            // As with YearMonth in the monthly query, no format check is applied here.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _yearMonth, value, "YearMonth"); }
        }

        #endregion
        
    }
}
