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
    [DebuggerDisplay("TicketQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindTicketQuery : ClassicDataObject<int, TicketQuery>
    {
        /// <summary>
        /// Creates a new TicketQuery.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static TicketQuery CreateTicketQuery(int id)
        {
            // This is a read-only view, so only Id is set and CreateDate keeps its default until
            // filled.
            return new TicketQuery { Id = id };
        }
        #region Primitive Properties

        /// <summary>
        /// Null means the ticket has no Assembla number.
        /// </summary>
        private int? _assemblaNumber;
        /// <summary>
        /// Assembla number of the ticket.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_AssemblaNumber")]
        public virtual int? AssemblaNumber
        {
            [DebuggerStepThrough]
            get { return _assemblaNumber; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _assemblaNumber, value, "AssemblaNumber"); }
        }

        /// <summary>
        /// Unlike Ticket, the view's constructor does not set this, so it stays
        /// default(DateTimeOffset) until the service data fills it.
        /// </summary>
        private DateTimeOffset _createDate;
        /// <summary>
        /// The date on which the ticket is created.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get { return _createDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }

        private string _description;
        /// <summary>
        /// Description/Title of the ticket, used for list view.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_Description")]
        public virtual string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _description, value, "Description"); }
        }

        /// <summary>
        /// The SysUser_ and TicketStatus_ prefixes mark values joined from the user and status
        /// behind the ticket. This view has no validators.
        /// </summary>
        private string _sysUser_AccountName;
        /// <summary>
        /// The name which is used to login into the application.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_SysUser_AccountName")]
        public virtual string SysUser_AccountName
        {
            [DebuggerStepThrough]
            get { return _sysUser_AccountName; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_AccountName, value, "SysUser_AccountName"); }
        }

        private string _sysUser_Description;
        /// <summary>
        /// Used to generate contact person list.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_SysUser_Description")]
        public virtual string SysUser_Description
        {
            [DebuggerStepThrough]
            get { return _sysUser_Description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_Description, value, "SysUser_Description"); }
        }

        private string _sysUser_EMail;
        /// <summary>
        /// E-Mail address of the subscriber.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_SysUser_EMail")]
        public virtual string SysUser_EMail
        {
            [DebuggerStepThrough]
            get { return _sysUser_EMail; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_EMail, value, "SysUser_EMail"); }
        }

        private string _ticketStatus_Name;
        /// <summary>
        /// Name of a status.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_TicketStatus_Name")]
        public virtual string TicketStatus_Name
        {
            [DebuggerStepThrough]
            get { return _ticketStatus_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketStatus_Name, value, "TicketStatus_Name"); }
        }

        /// <summary>
        /// A plain int, so a view row that was never filled reads 0 here.
        /// </summary>
        private int _ticketStatusId;
        /// <summary>
        /// Id of the current status of the ticket.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_TicketStatusId")]
        public virtual int TicketStatusId
        {
            [DebuggerStepThrough]
            get { return _ticketStatusId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketStatusId, value, "TicketStatusId"); }
        }

        private int _userId;
        /// <summary>
        /// Link to the owner user of the ticket.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketQuery_UserId")]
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
        protected CodeBehindTicketQuery()
        {
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindTicketQuery(TicketQuery origin)
            : base(origin)
        {
            // Every field must appear here, or the copy keeps a default value. A field added to
            // the view needs a line here as well.
            _assemblaNumber = origin._assemblaNumber;
            _createDate = origin._createDate;
            _description = origin._description;
            _sysUser_AccountName = origin._sysUser_AccountName;
            _sysUser_Description = origin._sysUser_Description;
            _sysUser_EMail = origin._sysUser_EMail;
            _ticketStatus_Name = origin._ticketStatus_Name;
            _ticketStatusId = origin._ticketStatusId;
            _userId = origin._userId;
        }
        #endregion
    }
}
