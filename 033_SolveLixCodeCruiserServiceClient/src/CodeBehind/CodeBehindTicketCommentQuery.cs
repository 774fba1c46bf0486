using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.Files;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Generated abstract class which contains the code which will be overriden by the code behind class.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("TicketCommentQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindTicketCommentQuery : ClassicDataObject<int, TicketCommentQuery>, IFileLinkContainer
    {
        /// <summary>
        /// Creates a new TicketCommentQuery.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static TicketCommentQuery CreateTicketCommentQuery(int id)
        {
            // This is a read-only view with no starting values, so only Id is set.
            return new TicketCommentQuery { Id = id };
        }
        #region Primitive Properties

        /// <summary>
        /// View properties carry no RequiredValidator; their values come from the joined service
        /// data, not from user input.
        /// </summary>
        private int _authorUserId;
        /// <summary>
        /// Link to the author user of the comment.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_AuthorUserId")]
        public virtual int AuthorUserId
        {
            [DebuggerStepThrough]
            get { return _authorUserId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _authorUserId, value, "AuthorUserId"); }
        }

        /// <summary>
        /// The constructor does not set this, so a view built locally keeps default(DateTimeOffset)
        /// until filled.
        /// </summary>
        private DateTimeOffset _createDate;
        /// <summary>
        /// The date on which the commend is created.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get { return _createDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }

        private string _description;
        /// <summary>
        /// Description/Title of the comment, used for list view.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_Description")]
        public virtual string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _description, value, "Description"); }
        }

        /// <summary>
        /// Can be null when the comment has no file attached.
        /// </summary>
        private FileLink _fileId;
        /// <summary>
        /// Link to a changeset asociated with this comment.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_FileId")]
        public virtual FileLink FileId
        {
            [DebuggerStepThrough]
            get { return _fileId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _fileId, value, "FileId"); }
        }
        /// <summary>
        /// Returns all file-links which are inside this object.
        /// </summary>
        /// <returns>A collection of uploaded files.</returns>
        public IEnumerable<FileLink> GetFileLinks()
        {
            // Yields FileId only when it is set, so a comment without a file gives an empty
            // sequence.
            if (FileId != null)
                yield return FileId;
        }

        /// <summary>
        /// The SysUser_ and TicketStatus_ prefixes mark values taken from a joined user or status.
        /// They live as flat properties on this view and are tracked like any other property.
        /// </summary>
        private string _sysUser_AccountName;
        /// <summary>
        /// The name which is used to login into the application.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_SysUser_AccountName")]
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
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_SysUser_Description")]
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
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_SysUser_EMail")]
        public virtual string SysUser_EMail
        {
            [DebuggerStepThrough]
            get { return _sysUser_EMail; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_EMail, value, "SysUser_EMail"); }
        }

        private int? _targetStatusId;
        /// <summary>
        /// Link to the status with the current comment sets.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_TargetStatusId")]
        public virtual int? TargetStatusId
        {
            [DebuggerStepThrough]
            get { return _targetStatusId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _targetStatusId, value, "TargetStatusId"); }
        }

        /// <summary>
        /// This is the owner of the ticket the comment belongs to, which may be a different user
        /// from AuthorUserId.
        /// </summary>
        private int _ticket_UserId;
        /// <summary>
        /// Link to the owner user of the ticket.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_Ticket_UserId")]
        public virtual int Ticket_UserId
        {
            [DebuggerStepThrough]
            get { return _ticket_UserId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticket_UserId, value, "Ticket_UserId"); }
        }

        private int _ticketId;
        /// <summary>
        /// Link to the ticket with this comment was created.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_TicketId")]
        public virtual int TicketId
        {
            [DebuggerStepThrough]
            get { return _ticketId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketId, value, "TicketId"); }
        }

        private string _ticketStatus_Name;
        /// <summary>
        /// Name of a status.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_TicketStatus_Name")]
        public virtual string TicketStatus_Name
        {
            [DebuggerStepThrough]
            get { return _ticketStatus_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketStatus_Name, value, "TicketStatus_Name"); }
        }

        private decimal? _timeSpent;
        /// <summary>
        /// Time the customer spent on this ticket.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "TicketCommentQuery_TimeSpent")]
        public virtual decimal? TimeSpent
        {
            [DebuggerStepThrough]
            get { return _timeSpent; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _timeSpent, value, "TimeSpent"); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new typed DataObject.
        /// </summary>
        protected CodeBehindTicketCommentQuery()
        {
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindTicketCommentQuery(TicketCommentQuery origin)
            : base(origin)
        {
            // Every field must appear here, or the copy keeps a default value. _fileId copies the
            // reference, so the FileLink instance is shared between original and copy.
            _authorUserId = origin._authorUserId;
            _createDate = origin._createDate;
            _description = origin._description;
            _fileId = origin._fileId;
            _sysUser_AccountName = origin._sysUser_AccountName;
            _sysUser_Description = origin._sysUser_Description;
            _sysUser_EMail = origin._sysUser_EMail;
            _targetStatusId = origin._targetStatusId;
            _ticket_UserId = origin._ticket_UserId;
            _ticketId = origin._ticketId;
            _ticketStatus_Name = origin._ticketStatus_Name;
            _timeSpent = origin._timeSpent;
        }
        #endregion
    }
}
