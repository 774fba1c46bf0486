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
    [DebuggerDisplay("TicketComment {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public abstract class CodeBehindTicketComment : ClassicDataObject<int, TicketComment>, IFileLinkContainer
    {
        /// <summary>
        /// Creates a new TicketComment.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        public static TicketComment CreateTicketComment(int id)
        {
            // Only Id is set; CreateDate and IsRead get their starting values from the protected
            // constructor.
            return new TicketComment { Id = id };
        }
        #region Primitive Properties

        private int _authorUserId;
        /// <summary>
        /// Link to the author user of the comment.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "TicketComment_AuthorUserId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_AuthorUserId")]
        public virtual int AuthorUserId
        {
            [DebuggerStepThrough]
            get { return _authorUserId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _authorUserId, value, "AuthorUserId"); }
        }

        private DateTimeOffset _createDate;
        /// <summary>
        /// The date on which the commend is created.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "TicketComment_CreateDate_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [DebuggerStepThrough]
            get { return _createDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _createDate, value, "CreateDate"); }
        }

        /// <summary>
        /// Optional, with no RequiredValidator, so null is a valid value.
        /// </summary>
        private string _description;
        /// <summary>
        /// Description/Title of the comment, used for list view.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_Description")]
        public virtual string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _description, value, "Description"); }
        }

        /// <summary>
        /// A reference type, so it can be null, and then the comment has no attached file.
        /// </summary>
        private FileLink _fileId;
        /// <summary>
        /// Link to a changeset asociated with this comment.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_FileId")]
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
            // GetFileLinks yields the FileId link when it is set and an empty sequence when it is
            // null, so callers never receive a null entry.
            if (FileId != null)
                yield return FileId;
        }

        /// <summary>
        /// A bool can never be null, so RequiredValidator always finds a value here.
        /// </summary>
        private bool _isRead;
        /// <summary>
        /// Indicates, if the comment was readed.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "TicketComment_IsRead_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_IsRead")]
        public virtual bool IsRead
        {
            [DebuggerStepThrough]
            get { return _isRead; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isRead, value, "IsRead"); }
        }

        /// <summary>
        /// Null means the comment does not change the ticket's status.
        /// </summary>
        private int? _targetStatusId;
        /// <summary>
        /// Link to the status with the current comment sets.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_TargetStatusId")]
        public virtual int? TargetStatusId
        {
            [DebuggerStepThrough]
            get { return _targetStatusId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _targetStatusId, value, "TargetStatusId"); }
        }

        /// <summary>
        /// A plain int, so a ticket id that was never set is 0.
        /// </summary>
        private int _ticketId;
        /// <summary>
        /// Link to the ticket with this comment was created.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "TicketComment_TicketId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_TicketId")]
        public virtual int TicketId
        {
            [DebuggerStepThrough]
            get { return _ticketId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _ticketId, value, "TicketId"); }
        }

        /// <summary>
        /// Null means no time was recorded, which is not the same as a recorded 0. Decimal keeps
        /// fractional amounts exact.
        /// </summary>
        private decimal? _timeSpent;
        /// <summary>
        /// Time the customer spent on this ticket.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_TimeSpent")]
        public virtual decimal? TimeSpent
        {
            [DebuggerStepThrough]
            get { return _timeSpent; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _timeSpent, value, "TimeSpent"); }
        }

        /// <summary>
        /// Null means no tariff is linked to this comment.
        /// </summary>
        private int? _userTariffId;
        /// <summary>
        /// Link to the user tariff with which the comment is charged.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "TicketComment_UserTariffId")]
        public virtual int? UserTariffId
        {
            [DebuggerStepThrough]
            get { return _userTariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userTariffId, value, "UserTariffId"); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new typed DataObject.
        /// </summary>
        protected CodeBehindTicketComment()
        {
            // The field is set directly, not through the property, so a new comment does not start
            // out marked changed. DateTime.Now is converted using the local offset.
            _createDate = DateTime.Now;
            // Kept explicit even though false is already the default for a bool.
            _isRead = false;
        }

        /// <summary>
        /// Copy-Constructor (creates a complete copy). When inheriting take care call this constructor.
        /// </summary>
        /// <param name="origin">Original typed DataObject.</param>
        protected CodeBehindTicketComment(TicketComment origin)
            : base(origin)
        {
            // Every field must appear here, or the copy keeps a default value. _fileId copies the
            // reference, so the original and the copy share one FileLink instance.
            _authorUserId = origin._authorUserId;
            _createDate = origin._createDate;
            _description = origin._description;
            _fileId = origin._fileId;
            _isRead = origin._isRead;
            _targetStatusId = origin._targetStatusId;
            _ticketId = origin._ticketId;
            _timeSpent = origin._timeSpent;
            _userTariffId = origin._userTariffId;
        }
        #endregion
    }
}
