/*
 * Defines the abstract client-side base for a user record keyed by an int Id. It covers account
 * and display names, contact fields, creation and deactivation times, and five boolean flags. The
 * parameterless constructor stamps the creation time with the current local time and starts every
 * flag false. The copy constructor instead copies all twelve fields from another instance after
 * the base copy. Every property reads its backing field and writes through the base
 * SetMemberAndMarkChanged with its own name as a string literal, and attributes look up labels and
 * messages in ObjectResources under keys of the form SysUser_ plus the property name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

using System.Diagnostics;
using System.ComponentModel;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.DataObjects.Validation;


namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	/// <summary>
	/// Represents a object sysUsers in database
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("SysUser {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindSysUser : ClassicDataObject<int, SysUser>
	{

        #region Member variables for properties
		/// <summary>
		/// These are the twelve backing fields. Each is assigned only in the constructors or
		/// through its property's setter, and the copy constructor has to list every one.
		/// </summary>
		private string _accountName;
		private DateTimeOffset _createDate;
		private DateTimeOffset? _deactivationDate;
		private string _description;
		private string _displayName;
		private string _eMail;
		private string _emailToken;
		private bool _fullAccess;
		private bool _isAnonymous;
		private bool _isDeactivated;
		private bool _isEmailConfirmed;
		private bool _isSystemUser;
		#endregion

		#region Factory methods

		///<summary>
		/// Creates a new <see cref="SysUser"/> instance.
		///</summary>
		///<returns>The created object.</returns>
		public static SysUser CreateSysUser(int id)
		{
			// Only Id is assigned here; every other field is left to what the constructors give
			// it.
			return new SysUser { Id = id };
		}
		#endregion

		protected CodeBehindSysUser()
		{
            // DateTime.Now converts implicitly to DateTimeOffset using the machine's local UTC
            // offset. For example, a client at UTC+2 reading 09:00 stores 09:00 +02:00, the same
            // instant as 07:00 UTC.
            _createDate = DateTime.Now;
            // All five flags start false, which matches the bool default.
            _fullAccess = false;
            _isAnonymous = false;
            _isDeactivated = false;
            _isEmailConfirmed = false;
            _isSystemUser = false;
		}

		/// <summary>
		/// Copies all twelve fields after the base constructor handles the base state. Because this
		/// path never runs the parameterless constructor, the copy keeps the original's CreateDate
		/// rather than getting a new timestamp.
		/// </summary>
		protected CodeBehindSysUser(SysUser origin) : base(origin)
		{
            _accountName = origin._accountName;
            _createDate = origin._createDate;
            _deactivationDate = origin._deactivationDate;
            _description = origin._description;
            _displayName = origin._displayName;
            _eMail = origin._eMail;
            _emailToken = origin._emailToken;
            _fullAccess = origin._fullAccess;
            _isAnonymous = origin._isAnonymous;
            _isDeactivated = origin._isDeactivated;
            _isEmailConfirmed = origin._isEmailConfirmed;
            _isSystemUser = origin._isSystemUser;
		}
        
        #region Public properties
        
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_AccountName_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_AccountName")]
		public virtual string AccountName
		{
            [DebuggerStepThrough]
            get
			{
                return _accountName;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _accountName, value, "AccountName");
			}
		}

        /// <summary>
        /// Non-nullable, so it always has a value: the construction time on a new instance, or the
        /// origin's value on a copy.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_CreateDate_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_CreateDate")]
		public virtual DateTimeOffset CreateDate
		{
            [DebuggerStepThrough]
            get
			{
                return _createDate;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _createDate, value, "CreateDate");
			}
		}

        /// <summary>
        /// Nullable and not required; nothing in this class ties this value to IsDeactivated.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_DeactivationDate")]
		public virtual DateTimeOffset? DeactivationDate
		{
            [DebuggerStepThrough]
            get
			{
                return _deactivationDate;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _deactivationDate, value, "DeactivationDate");
			}
		}

        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_Description")]
		public virtual string Description
		{
            [DebuggerStepThrough]
            get
			{
                return _description;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _description, value, "Description");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_DisplayName_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_DisplayName")]
		public virtual string DisplayName
		{
            [DebuggerStepThrough]
            get
			{
                return _displayName;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _displayName, value, "DisplayName");
			}
		}

        /// <summary>
        /// EMail and EmailToken are plain optional strings, with no format or required check
        /// attached here.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_EMail")]
		public virtual string EMail
		{
            [DebuggerStepThrough]
            get
			{
                return _eMail;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _eMail, value, "EMail");
			}
		}

        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_EmailToken")]
		public virtual string EmailToken
		{
            [DebuggerStepThrough]
            get
			{
                return _emailToken;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _emailToken, value, "EmailToken");
			}
		}

        /// <summary>
        /// The five flags below are non-nullable bools, so each always holds true or false; each
        /// RequiredValidator names its own message key.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_FullAccess_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_FullAccess")]
		public virtual bool FullAccess
		{
            [DebuggerStepThrough]
            get
			{
                return _fullAccess;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _fullAccess, value, "FullAccess");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_IsAnonymous_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_IsAnonymous")]
		public virtual bool IsAnonymous
		{
            [DebuggerStepThrough]
            get
			{
                return _isAnonymous;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isAnonymous, value, "IsAnonymous");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_IsDeactivated_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_IsDeactivated")]
		public virtual bool IsDeactivated
		{
            [DebuggerStepThrough]
            get
			{
                return _isDeactivated;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isDeactivated, value, "IsDeactivated");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_IsEmailConfirmed_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_IsEmailConfirmed")]
		public virtual bool IsEmailConfirmed
		{
            [DebuggerStepThrough]
            get
			{
                return _isEmailConfirmed;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isEmailConfirmed, value, "IsEmailConfirmed");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUser_IsSystemUser_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUser_IsSystemUser")]
		public virtual bool IsSystemUser
		{
            [DebuggerStepThrough]
            get
			{
                return _isSystemUser;
			}
            [DebuggerStepThrough]
            set
            {
                // As with every setter here, the name passed is a literal string, so renaming the
                // property leaves it unchanged.
                SetMemberAndMarkChanged(ref _isSystemUser, value, "IsSystemUser");
			}
		}
        #endregion
	}
}
