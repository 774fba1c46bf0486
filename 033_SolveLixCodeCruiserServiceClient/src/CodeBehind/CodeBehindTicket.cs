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
    [DebuggerDisplay("Ticket {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindTicket : ClassicDataObject<int, Ticket>
    {
        /// <summary>
        /// Creates a new Ticket.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static Ticket CreateTicket(int id)
        {
            // Only Id is set here, so CreateDate comes from the protected constructor, which takes
            // the current local time when the object is built.
            return new Ticket { Id = id };
        }
        #region Primitive Properties

        /// <summary>
        /// Nullable with no RequiredValidator, so a ticket may have no Assembla number at all.
        /// </summary>
        private int? _assemblaNumber;
        /// <summary>
        /// Assembla number of the ticket.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "Ticket_AssemblaNumber")]
        public virtual int? AssemblaNumber
        {
            [DebuggerStepThrough]
            get { return _assemblaNumber; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _assemblaNumber, value, "AssemblaNumber"); }
        }

        /// <summary>
        /// DateTimeOffset is a struct, so RequiredValidator here can never see null. The
        /// constructor fills it so a new ticket never holds the default value.
        /// </summary>
        private DateTimeOffset _createDate;
        /// <summary>
        /// The date on which the ticket is created.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "Ticket_CreateDate_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "Ticket_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get { return _createDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }

        /// <summary>
        /// A plain int has no null, so a status id that was never set stays 0, and it is that 0
        /// which RequiredValidator gets to judge.
        /// </summary>
        private int _ticketStatusId;
        /// <summary>
        /// Id of the current status of the ticket.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "Ticket_TicketStatusId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "Ticket_TicketStatusId")]
        public virtual int TicketStatusId
        {
            [DebuggerStepThrough]
            get { return _ticketStatusId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketStatusId, value, "TicketStatusId"); }
        }

        /// <summary>
        /// Like TicketStatusId, a user id that was never set is 0, not null.
        /// </summary>
        private int _userId;
        /// <summary>
        /// Link to the owner user of the ticket.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "Ticket_UserId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "Ticket_UserId")]
        public virtual int UserId
        {
            [DebuggerStepThrough]
            get { return _userId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userId, value, "UserId"); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new typed DataObject.
        /// </summary>
        protected CodeBehindTicket()
        {
            // DateTime.Now becomes a DateTimeOffset through the implicit conversion, which uses
            // the local machine's offset. The field is set directly, not through the property, so
            // a new object does not start out marked changed.
            _createDate = DateTime.Now;
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindTicket(Ticket origin)
            : base(origin)
        {
            // Fields are copied directly rather than through the setters, so the copy is not
            // marked changed on top of whatever the base copy constructor carries over. A new
            // field must be added to this list, or the copy silently keeps its default.
            _assemblaNumber = origin._assemblaNumber;
            _createDate = origin._createDate;
            _ticketStatusId = origin._ticketStatusId;
            _userId = origin._userId;
        }
        #endregion
    }
}
