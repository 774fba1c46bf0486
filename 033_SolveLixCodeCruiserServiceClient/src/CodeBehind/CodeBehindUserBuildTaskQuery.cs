/*
 * Holds one read-only-style row of user build task data for an OData client: build options, stage
 * and status, dates, file links, preview and user details, keyed by an Int32 Id. Each public
 * property reads its private backing field and writes through the base class's
 * SetMemberAndMarkChanged, passing the property name as a string. The protected copy constructor
 * fills a new instance from an existing UserBuildTaskQuery field by field. The static factory
 * makes a stub that carries only the key. GetFileLinks exposes the three FileLink-typed properties
 * to callers that work through IFileLinkContainer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.Files;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	/// <summary>
	/// KeyAttribute("Id") tells the OData client that Id is the entity key, and DebuggerDisplay
	/// shows the type name and Id in debugger windows. The class is abstract and names
	/// UserBuildTaskQuery as its own generic argument, so the concrete type derives from it.
	/// </summary>
	[Serializable]
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[DebuggerDisplay("UserBuildTaskQuery {Id}")]
	[TypeDisplay(typeof(QueryResources))]
	public abstract class CodeBehindUserBuildTaskQuery: ClassicDataObject<System.Int32, UserBuildTaskQuery>, IFileLinkContainer
	{
        /// <summary>
        /// Creates a query stub by key.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        public static UserBuildTaskQuery CreateUserBuildTaskQuery(int id)
        {
			// Only Id is set, through an object initializer after the parameterless constructor
			// runs. Every other member keeps its default: null for strings, FileLinks and
			// nullables, 0 for Int32, false for Boolean, and default(DateTimeOffset) for
			// CreateDate.
			return new UserBuildTaskQuery() { Id = id };
		}
		#region ctors
		/// <summary>
		/// Parameterless constructor used by the static factory and available to derived types; it
		/// adds nothing beyond base().
		/// </summary>
		protected CodeBehindUserBuildTaskQuery() : base()
		{
		}

		/// <summary>
		/// Builds an instance from origin by assigning each backing field directly. Any property
		/// added to this class needs a matching line here, or instances built this way will hold
		/// that member's default instead of origin's value.
		/// </summary>
		protected CodeBehindUserBuildTaskQuery(UserBuildTaskQuery origin) : base(origin)
		{
			// These assignments go straight to fields and bypass the property setters, so
			// SetMemberAndMarkChanged is not called for them. Id is not assigned in this body;
			// origin is also passed to base(origin).
			this._azureResourceGroup = origin._azureResourceGroup;
			this._buildOptionAndroidHybrid_Name = origin._buildOptionAndroidHybrid_Name;
			this._buildOptionLinuxHybrid_Name = origin._buildOptionLinuxHybrid_Name;
			this._buildOptionServer_Name = origin._buildOptionServer_Name;
			this._buildOptionWeb_Name = origin._buildOptionWeb_Name;
			this._buildOptionWin_Name = origin._buildOptionWin_Name;
			this._buildOptionWinHybrid_Name = origin._buildOptionWinHybrid_Name;
			this._buildTaskStage_Name = origin._buildTaskStage_Name;
			this._buildTaskStageId = origin._buildTaskStageId;
			this._buildTaskStatus_Name = origin._buildTaskStatus_Name;
			this._buildTaskStatusId = origin._buildTaskStatusId;
			this._createDate = origin._createDate;
			this._customCodeFileId = origin._customCodeFileId;
			this._dateDiff = origin._dateDiff;
			this._endDate = origin._endDate;
			this._generatedFileId = origin._generatedFileId;
			this._isCurrentUser = origin._isCurrentUser;
			this._preview = origin._preview;
			this._previewURL = origin._previewURL;
			this._projectFileId = origin._projectFileId;
			this._startDate = origin._startDate;
			this._user_AccountName = origin._user_AccountName;
			this._user_Description = origin._user_Description;
			this._user_EMail = origin._user_EMail;
			this._userId = origin._userId;
			this._userTariffId = origin._userTariffId;
		}
		#endregion
		#region Properties

        /// <summary>
        /// Every setter passes the property name as a literal, and each literal matches its
        /// property. Renaming a property means changing that literal, the Display resource key
        /// "UserBuildTaskQuery_&lt;Name&gt;", and the copy constructor line together. Display looks
        /// up the label on QueryResources, so that key must exist there.
        /// </summary>
        private System.String _azureResourceGroup;
		/// <summary>
		/// "AzureResourceGroup"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_AzureResourceGroup")]
        public virtual System.String AzureResourceGroup
        {
		    // DebuggerStepThrough makes the debugger step over these trivial accessors instead of
		    // stopping in them; every property in this class uses the same pattern.
		    [DebuggerStepThrough]
		    get { return this._azureResourceGroup; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._azureResourceGroup, value, "AzureResourceGroup"); }
        }

        private System.String _buildOptionAndroidHybrid_Name;
		/// <summary>
		/// "BuildOptionAndroidHybrid_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionAndroidHybrid_Name")]
        public virtual System.String BuildOptionAndroidHybrid_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionAndroidHybrid_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionAndroidHybrid_Name, value, "BuildOptionAndroidHybrid_Name"); }
        }

        private System.String _buildOptionLinuxHybrid_Name;
		/// <summary>
		/// "BuildOptionLinuxHybrid_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionLinuxHybrid_Name")]
        public virtual System.String BuildOptionLinuxHybrid_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionLinuxHybrid_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionLinuxHybrid_Name, value, "BuildOptionLinuxHybrid_Name"); }
        }

        private System.String _buildOptionServer_Name;
		/// <summary>
		/// "BuildOptionServer_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionServer_Name")]
        public virtual System.String BuildOptionServer_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionServer_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionServer_Name, value, "BuildOptionServer_Name"); }
        }

        private System.String _buildOptionWeb_Name;
		/// <summary>
		/// "BuildOptionWeb_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionWeb_Name")]
        public virtual System.String BuildOptionWeb_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionWeb_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionWeb_Name, value, "BuildOptionWeb_Name"); }
        }

        private System.String _buildOptionWin_Name;
		/// <summary>
		/// "BuildOptionWin_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionWin_Name")]
        public virtual System.String BuildOptionWin_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionWin_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionWin_Name, value, "BuildOptionWin_Name"); }
        }

        private System.String _buildOptionWinHybrid_Name;
		/// <summary>
		/// "BuildOptionWinHybrid_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildOptionWinHybrid_Name")]
        public virtual System.String BuildOptionWinHybrid_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildOptionWinHybrid_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildOptionWinHybrid_Name, value, "BuildOptionWinHybrid_Name"); }
        }

        private System.String _buildTaskStage_Name;
		/// <summary>
		/// "BuildTaskStage_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildTaskStage_Name")]
        public virtual System.String BuildTaskStage_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildTaskStage_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildTaskStage_Name, value, "BuildTaskStage_Name"); }
        }

        /// <summary>
        /// The numeric stage id and BuildTaskStage_Name are separate fields with no link between
        /// them in this class, so setting one does not change the other. A stub from
        /// CreateUserBuildTaskQuery has 0 here.
        /// </summary>
        private System.Int32 _buildTaskStageId;
		/// <summary>
		/// "BuildTaskStageId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildTaskStageId")]
        public virtual System.Int32 BuildTaskStageId
        {
		    [DebuggerStepThrough]
		    get { return this._buildTaskStageId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildTaskStageId, value, "BuildTaskStageId"); }
        }

        private System.String _buildTaskStatus_Name;
		/// <summary>
		/// "BuildTaskStatus_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildTaskStatus_Name")]
        public virtual System.String BuildTaskStatus_Name
        {
		    [DebuggerStepThrough]
		    get { return this._buildTaskStatus_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildTaskStatus_Name, value, "BuildTaskStatus_Name"); }
        }

        /// <summary>
        /// The status id is likewise independent of BuildTaskStatus_Name, and it defaults to 0
        /// rather than null because it is a non-nullable Int32.
        /// </summary>
        private System.Int32 _buildTaskStatusId;
		/// <summary>
		/// "BuildTaskStatusId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_BuildTaskStatusId")]
        public virtual System.Int32 BuildTaskStatusId
        {
		    [DebuggerStepThrough]
		    get { return this._buildTaskStatusId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._buildTaskStatusId, value, "BuildTaskStatusId"); }
        }

        /// <summary>
        /// CreateDate is a plain DateTimeOffset and can never be null. StartDate and EndDate are
        /// nullable, so code reading them must check HasValue, while CreateDate on a stub simply
        /// holds default(DateTimeOffset).
        /// </summary>
        private System.DateTimeOffset _createDate;
		/// <summary>
		/// "CreateDate"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_CreateDate")]
        public virtual System.DateTimeOffset CreateDate
        {
		    [DebuggerStepThrough]
		    get { return this._createDate; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._createDate, value, "CreateDate"); }
        }

        /// <summary>
        /// This is the first of three FileLink properties that GetFileLinks reads. A null value
        /// here means the link is left out of the results rather than yielded as null.
        /// </summary>
        private FileLink _customCodeFileId;
        /// <summary>
        /// "CustomCodeFileId"
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_CustomCodeFileId")]
        public virtual FileLink CustomCodeFileId
        {
            [DebuggerStepThrough]
            get { return this._customCodeFileId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref this._customCodeFileId, value, "CustomCodeFileId"); }
        }

        /// <summary>
        /// DateDiff is stored as given and is not computed from StartDate or EndDate anywhere in
        /// this class. A null value stays null.
        /// </summary>
        private Nullable<System.Int32> _dateDiff;
		/// <summary>
		/// "DateDiff"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_DateDiff")]
        public virtual Nullable<System.Int32> DateDiff
        {
		    [DebuggerStepThrough]
		    get { return this._dateDiff; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._dateDiff, value, "DateDiff"); }
        }

        /// <summary>
        /// Nullable like StartDate, so a task record can hold a start without an end; no ordering
        /// between the two dates is enforced here.
        /// </summary>
        private Nullable<System.DateTimeOffset> _endDate;
		/// <summary>
		/// "EndDate"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_EndDate")]
        public virtual Nullable<System.DateTimeOffset> EndDate
        {
		    [DebuggerStepThrough]
		    get { return this._endDate; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._endDate, value, "EndDate"); }
        }

        /// <summary>
        /// This is the second link that GetFileLinks yields, between CustomCodeFileId and
        /// ProjectFileId.
        /// </summary>
        private FileLink _generatedFileId;
        /// <summary>
        /// "GeneratedFileId"
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_GeneratedFileId")]
        public virtual FileLink GeneratedFileId
        {
            [DebuggerStepThrough]
            get { return this._generatedFileId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref this._generatedFileId, value, "GeneratedFileId"); }
        }

        /// <summary>
        /// This is stored as a plain Boolean, so it is false on a stub and whenever no value has
        /// been set.
        /// </summary>
        private System.Boolean _isCurrentUser;
		/// <summary>
		/// "IsCurrentUser"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_IsCurrentUser")]
        public virtual System.Boolean IsCurrentUser
        {
		    [DebuggerStepThrough]
		    get { return this._isCurrentUser; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._isCurrentUser, value, "IsCurrentUser"); }
        }

        private System.Boolean _preview;
		/// <summary>
		/// "Preview"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_Preview")]
        public virtual System.Boolean Preview
        {
		    [DebuggerStepThrough]
		    get { return this._preview; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._preview, value, "Preview"); }
        }

        /// <summary>
        /// PreviewURL is a free string with no check against the Preview flag; either one can be
        /// set without the other.
        /// </summary>
        private System.String _previewURL;
		/// <summary>
		/// "PreviewURL"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_PreviewURL")]
        public virtual System.String PreviewURL
        {
		    [DebuggerStepThrough]
		    get { return this._previewURL; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._previewURL, value, "PreviewURL"); }
        }

        /// <summary>
        /// This is the third and last link that GetFileLinks yields.
        /// </summary>
        private FileLink _projectFileId;
        /// <summary>
        /// "ProjectFileId"
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_ProjectFileId")]
        public virtual FileLink ProjectFileId
        {
            [DebuggerStepThrough]
            get { return this._projectFileId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref this._projectFileId, value, "ProjectFileId"); }
        }

        private Nullable<System.DateTimeOffset> _startDate;
		/// <summary>
		/// "StartDate"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_StartDate")]
        public virtual Nullable<System.DateTimeOffset> StartDate
        {
		    [DebuggerStepThrough]
		    get { return this._startDate; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._startDate, value, "StartDate"); }
        }

        /// <summary>
        /// The User_ fields sit next to UserId on the same row, but nothing here keeps them
        /// consistent with it. Setting UserId does not refresh these names.
        /// </summary>
        private System.String _user_AccountName;
		/// <summary>
		/// "User_AccountName"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_User_AccountName")]
        public virtual System.String User_AccountName
        {
		    [DebuggerStepThrough]
		    get { return this._user_AccountName; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._user_AccountName, value, "User_AccountName"); }
        }

        private System.String _user_Description;
		/// <summary>
		/// "User_Description"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_User_Description")]
        public virtual System.String User_Description
        {
		    [DebuggerStepThrough]
		    get { return this._user_Description; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._user_Description, value, "User_Description"); }
        }

        private System.String _user_EMail;
		/// <summary>
		/// "User_EMail"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_User_EMail")]
        public virtual System.String User_EMail
        {
		    [DebuggerStepThrough]
		    get { return this._user_EMail; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._user_EMail, value, "User_EMail"); }
        }

        /// <summary>
        /// UserId is a non-nullable Int32, so an unset value reads as 0 rather than null.
        /// </summary>
        private System.Int32 _userId;
        /// <summary>
		/// "UserId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_UserId")]
        public virtual System.Int32 UserId
        {
		    [DebuggerStepThrough]
		    get { return this._userId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._userId, value, "UserId"); }
        }

        /// <summary>
        /// Like the other Int32 ids here, UserTariffId reads as 0 on a stub.
        /// </summary>
        private System.Int32 _userTariffId;
		/// <summary>
		/// "UserTariffId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserBuildTaskQuery_UserTariffId")]
        public virtual System.Int32 UserTariffId
        {
		    [DebuggerStepThrough]
		    get { return this._userTariffId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._userTariffId, value, "UserTariffId"); }
        }
		#endregion
		#region IFileLinkContainer
        /// <summary>
        /// This is an iterator, so nothing is read until the sequence is enumerated. A value
        /// changed after the call but before enumeration is still seen. The sequence holds zero to
        /// three links, always in the order CustomCodeFileId, GeneratedFileId, ProjectFileId. The
        /// method reads through the virtual properties, so overrides in derived types decide what
        /// is yielded.
        /// </summary>
        public IEnumerable<FileLink> GetFileLinks()
        {
			// Null checks skip unset links. For example, with only GeneratedFileId and
			// ProjectFileId set, enumeration yields those two in that order. With none set, it
			// yields an empty sequence rather than null.
			if (this.CustomCodeFileId != null)
			{
            	yield return this.CustomCodeFileId;
			}
			if (this.GeneratedFileId != null)
			{
            	yield return this.GeneratedFileId;
			}
			// ProjectFileId is checked last. A link added to this class must get its own null
			// check here, or containers will not see it.
			if (this.ProjectFileId != null)
			{
            	yield return this.ProjectFileId;
			}
		}
		#endregion
	}
}
