using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Generated abstract class which contains the code which will be overriden by the code behind class.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Unit {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindUnit : ClassicDataObject<int, Unit>
    {
        /// <summary>
        /// Creates a new Unit.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static Unit CreateUnit(int id)
        {
            // Only Id is set here; Name stays null until assigned, and RequiredValidator reports
            // it.
            return new Unit { Id = id };
        }
        #region Primitive Properties

        /// <summary>
        /// A reference type, so a null Name is what RequiredValidator catches.
        /// </summary>
        private string _name;
        /// <summary>
        /// Name of the unit.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "Unit_Name_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "Unit_Name")]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get { return _name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _name, value, "Name"); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new typed DataObject.
        /// </summary>
        protected CodeBehindUnit()
        {
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindUnit(Unit origin)
            : base(origin)
        {
            // Fields are copied directly, so the copy is not marked changed through the setter.
            // Any field added to Unit must also be copied here.
            _name = origin._name;
        }
        #endregion
    }
}
