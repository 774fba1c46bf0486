/*
 * Represents a payment status entity keyed by an int Id, with a single required Name labelled from
 * ObjectResources. Its int key matches the int PaymentStatusId held by Payment and PaymentQuery.
 * CreatePaymentStatus builds an instance carrying only the key, the protected copy constructor
 * clones Name, and the Name setter passes its field and property name to SetMemberAndMarkChanged.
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
    /// Статус платежа
    /// </summary>
    [Serializable]
    [DebuggerDisplay("PaymentStatus {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Key("Id")]
    public abstract class CodeBehindPaymentStatus: ClassicDataObject<int,PaymentStatus>
    {
    
        #region Fields
        
        private string _name;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static PaymentStatus CreatePaymentStatus(int id)
        {
            // Name remains null after this call, even though it carries a RequiredValidator.
            return new PaymentStatus
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindPaymentStatus() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindPaymentStatus(PaymentStatus origin)
            : base(origin)
        {
            // The copy writes the field directly, so the setter's SetMemberAndMarkChanged call is
            // not involved.
            _name = origin._name;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Наименование
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="PaymentStatus_Name")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="PaymentStatus_Name_RequiredMsg")]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get {return _name;}
            // The literal "Name" is not compiler-checked against the property and must be kept in
            // step with it.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _name, value, "Name"); }
        }

        #endregion
        
    }
}
