/*
 * Represents a payment entity on the client, keyed by a long Id, with an amount, creation and
 * payment dates, and the int ids of the linked payment agent, payment status and user tariff.
 * CreatePayment builds a Payment carrying only its key, the copy constructor clones all six
 * fields, and every setter routes through SetMemberAndMarkChanged with the property name. Unlike
 * the query types in this folder, labels and required-field messages come from ObjectResources,
 * and five of the six properties carry a RequiredValidator.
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
    /// Платеж
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Payment {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Key("Id")]
    public abstract class CodeBehindPayment: ClassicDataObject<long,Payment>
    {
    
        #region Fields
        
        /// <summary>
        /// All these fields except _paymentDate are non-nullable value types. An unset Payment
        /// therefore holds 0 for the amount and ids and default(DateTimeOffset) for CreateDate,
        /// never null.
        /// </summary>
        private decimal _amount;
        private DateTimeOffset _createDate;
        /// <summary>
        /// These ids are int while Payment's own key is long; the int type matches the int keys of
        /// PaymentAgent and PaymentStatus.
        /// </summary>
        private int _paymentAgentId;
        private DateTimeOffset? _paymentDate;
        private int _paymentStatusId;
        private int _userTariffId;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static Payment CreatePayment(long id)
        {
            // Other fields stay at their defaults after this call, so the required properties
            // still hold 0 or default(DateTimeOffset) until they are assigned.
            return new Payment
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindPayment() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindPayment(Payment origin)
            : base(origin)
        {
            // Direct field assignment bypasses the setters, so SetMemberAndMarkChanged is not
            // called while copying. Any new field must be added here as well, or clones will lose
            // its value.
            _amount = origin._amount;
            _createDate = origin._createDate;
            _paymentAgentId = origin._paymentAgentId;
            _paymentDate = origin._paymentDate;
            _paymentStatusId = origin._paymentStatusId;
            _userTariffId = origin._userTariffId;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Сумма
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_Amount")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="Payment_Amount_RequiredMsg")]
        public virtual decimal Amount
        {
            // Amount is a non-nullable decimal, so its required check sees 0 rather than null when
            // nothing was assigned; how 0 is treated is decided by the validator, not by this
            // class.
            [DebuggerStepThrough]
            get {return _amount;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _amount, value, "Amount"); }
        }
        /// <summary>
        /// Дата создания
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_CreateDate")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="Payment_CreateDate_RequiredMsg")]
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
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_PaymentAgentId")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="Payment_PaymentAgentId_RequiredMsg")]
        public virtual int PaymentAgentId
        {
            [DebuggerStepThrough]
            get {return _paymentAgentId;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentAgentId, value, "PaymentAgentId"); }
        }
        /// <summary>
        /// Дата оплаты
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_PaymentDate")]
        public virtual DateTimeOffset? PaymentDate
        {
            // PaymentDate is the only nullable property and the only one without a
            // RequiredValidator, so null is an accepted value here.
            [DebuggerStepThrough]
            get {return _paymentDate;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentDate, value, "PaymentDate"); }
        }
        /// <summary>
        /// Связь со статусом платежа
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_PaymentStatusId")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="Payment_PaymentStatusId_RequiredMsg")]
        public virtual int PaymentStatusId
        {
            [DebuggerStepThrough]
            get {return _paymentStatusId;}
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _paymentStatusId, value, "PaymentStatusId"); }
        }
        /// <summary>
        /// Связь с пользовательским тарифом
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="Payment_UserTariffId")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="Payment_UserTariffId_RequiredMsg")]
        public virtual int UserTariffId
        {
            [DebuggerStepThrough]
            get {return _userTariffId;}
            // As in every setter, the string passed must stay equal to the property name, since
            // the compiler does not check it.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariffId, value, "UserTariffId"); }
        }

        #endregion
        
    }
}
