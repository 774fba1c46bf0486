/*
 * Represents a payment agent entity keyed by an int Id, with a single required Name labelled from
 * ObjectResources. CreatePaymentAgent builds an instance carrying only the key, the protected copy
 * constructor clones Name, and the Name setter passes its field and property name to the base
 * SetMemberAndMarkChanged.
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
    /// Платежная система
    /// </summary>
    [Serializable]
    [DebuggerDisplay("PaymentAgent {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Key("Id")]
    public abstract class CodeBehindPaymentAgent: ClassicDataObject<int,PaymentAgent>
    {
    
        #region Fields
        
        private string _name;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Конструктор, задающий идентификатор сущности
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        public static PaymentAgent CreatePaymentAgent(int id)
        {
            // Name is left null here, so a freshly created agent does not yet hold a value for its
            // required Name.
            return new PaymentAgent
                    {
                        Id = id
                    };
        }

        /// <summary>
        /// Конструктор по умолчанию (для клонирования).
        /// </summary>
        protected CodeBehindPaymentAgent() {}

        /// <summary>
        /// Конструктор копий.
        /// </summary>
        /// <param name="origin">Объект, на основе которого производится копирование.</param>
        protected CodeBehindPaymentAgent(PaymentAgent origin)
            : base(origin)
        {
            // Name is copied straight into the field, bypassing the setter and its
            // SetMemberAndMarkChanged call.
            _name = origin._name;
        }
        
        #endregion
    
        #region Properties
        
        /// <summary>
        /// Наименование
        /// </summary>
        [Display(ResourceType=typeof(ObjectResources), Name="PaymentAgent_Name")]
        [RequiredValidator(MessageTemplateResourceType=typeof(ObjectResources), MessageTemplateResourceName="PaymentAgent_Name_RequiredMsg")]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get {return _name;}
            // The literal "Name" must match the property; renaming one without the other leaves
            // them out of step.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _name, value, "Name"); }
        }

        #endregion
        
    }
}
