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
    [DebuggerDisplay("TicketStatus {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindTicketStatus : ClassicDataObject<int, TicketStatus>
    {
        /// <summary>
        /// Creates a new TicketStatus.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static TicketStatus CreateTicketStatus(int id)
        {
            // Only Id is set here; Name stays null until assigned, and RequiredValidator reports
            // it.
            return new TicketStatus { Id = id };
        }
        #region Primitive Properties

        /// <summary>
        /// A reference type, so null here is what RequiredValidator catches.
        /// </summary>
        private string _name;
        /// <summary>
        /// Name of the ticket status.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "TicketStatus_Name_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketStatus_Name")]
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
        protected CodeBehindTicketStatus()
        {
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindTicketStatus(TicketStatus origin)
            : base(origin)
        {
            // Copies the string reference. Strings cannot be changed in place, so the shared value
            // cannot change underneath the copy.
            _name = origin._name;
        }
        #endregion
    }
}
