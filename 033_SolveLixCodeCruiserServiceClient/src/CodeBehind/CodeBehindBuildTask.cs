#pragma warning disable 1591

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics;
	using SolveLix.CodeCruiser.Service.Client.Contracts;
	using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
	using BusinessFramework.Client.Contracts.DataObjects;
	using BusinessFramework.Client.Contracts.DataObjects.Attributes;
	using BusinessFramework.Client.Contracts.DataObjects.Validation;
	using BusinessFramework.Client.Contracts.Files;

	/// <summary>
	/// Busines Object representing BuildTask
	/// </summary>
	[Serializable]
	[DebuggerDisplay("BuildTask {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[global::Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindBuildTask : ClassicDataObject<System.Int32, BuildTask>, IFileLinkContainer
	{
		// Private members
		private System.Int32 _androidHybridBuildOptionId;
		private System.String _azureResourceGroup;
		private System.Int32 _buildTaskStageId;
		private System.Int32 _buildTaskStatusId;
		/// <summary>
		/// Unlike the other fields, this one gets a value in the parameterless constructor rather
		/// than keeping the type's default.
		/// </summary>
		private System.DateTimeOffset _createDate;
		private System.Boolean _cRUDTests;
		/// <summary>
		/// The three FileLink fields are the only ones GetFileLinks looks at; a null link is
		/// skipped there.
		/// </summary>
		private FileLink _customCodeFileId;
		/// <summary>
		/// Nullable, so the end time stays null until a value is assigned, unlike CreateDate, which
		/// always holds a DateTimeOffset.
		/// </summary>
		private System.Nullable<System.DateTimeOffset> _endDate;
		private FileLink _generatedFileId;
		private System.Int32 _linuxHybridBuildOptionId;
		private System.Boolean _preview;
		private System.String _previewURL;
		private FileLink _projectFileId;
		private System.Int32 _serverBuildOptionId;
		/// <summary>
		/// Also nullable and null by default; nothing in this class requires StartDate to precede
		/// EndDate.
		/// </summary>
		private System.Nullable<System.DateTimeOffset> _startDate;
		private System.Int32 _userId;
		private System.Int32 _userTariffId;
		private System.Int32 _webBuildOptionId;
		private System.Int32 _winBuildOptionId;
		private System.Int32 _winHybridBuildOptionId;

		// Factory method
		public static global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTask CreateBuildTask(System.Int32 id)
		{
			// Creates the concrete BuildTask type, not this abstract base, setting only the key;
			// every other field holds whatever the constructor leaves, for example false for the
			// flags and 0 for the option ids.
			return new global::SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.BuildTask()
			{
				// Id is inherited from the base data object and is assigned by the object
				// initializer only after the BuildTask constructor has finished.
				Id = id
			};
		}

		/// <summary>
		/// Parameterless constructor used when a build task is created from scratch rather than
		/// copied.
		/// </summary>
		protected CodeBehindBuildTask()
		{
		    // DateTime.Now is converted implicitly to DateTimeOffset, taking the machine's local
		    // UTC offset, so CreateDate records local time together with that offset.
		    this._createDate = DateTime.Now;
		}

		/// <summary>
		/// Copy constructor: the base constructor handles the base-class state, then each field
		/// declared here is copied from origin.
		/// </summary>
		protected CodeBehindBuildTask(BuildTask origin) : base(origin)
		{
			// Fields are assigned directly instead of through the property setters, so
			// SetMemberAndMarkChanged is not called for any copied value.
			this._androidHybridBuildOptionId = origin._androidHybridBuildOptionId;
			this._azureResourceGroup = origin._azureResourceGroup;
			this._buildTaskStageId = origin._buildTaskStageId;
			this._buildTaskStatusId = origin._buildTaskStatusId;
			// The creation time is taken from origin, so a copy keeps the original's timestamp
			// instead of the current time set by the other constructor.
			this._createDate = origin._createDate;
			this._cRUDTests = origin._cRUDTests;
			// The FileLink values are taken from origin, so the copy reports the same links
			// through GetFileLinks as the source does.
			this._customCodeFileId = origin._customCodeFileId;
			this._endDate = origin._endDate;
			this._generatedFileId = origin._generatedFileId;
			this._linuxHybridBuildOptionId = origin._linuxHybridBuildOptionId;
			this._preview = origin._preview;
			this._previewURL = origin._previewURL;
			this._projectFileId = origin._projectFileId;
			this._serverBuildOptionId = origin._serverBuildOptionId;
			this._startDate = origin._startDate;
			this._userId = origin._userId;
			this._userTariffId = origin._userTariffId;
			this._webBuildOptionId = origin._webBuildOptionId;
			this._winBuildOptionId = origin._winBuildOptionId;
			this._winHybridBuildOptionId = origin._winHybridBuildOptionId;
		}

		/// <summary>
		/// There are no comments for AndroidHybridBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_AndroidHybridBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_AndroidHybridBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 AndroidHybridBuildOptionId
		{
			// DebuggerStepThrough makes the debugger step over this accessor, as it does for every
			// accessor in the class.
			[DebuggerStepThrough]
		    get
			{
				return _androidHybridBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				// The literal string must equal the property name; renaming the property without
				// updating it makes the change reported under the old name.
				SetMemberAndMarkChanged(ref _androidHybridBuildOptionId, value, "AndroidHybridBuildOptionId");
			}
		}

		/// <summary>
		/// There are no comments for AzureResourceGroup in the schema.
		/// </summary>
		[Display(Name = "BuildTask_AzureResourceGroup", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual System.String AzureResourceGroup
		{
			[DebuggerStepThrough]
		    get
			{
				return _azureResourceGroup;
			}

			[DebuggerStepThrough]
			set
			{
				// AzureResourceGroup has no RequiredValidator attribute, unlike most of the
				// integer ids, so validation declared on this class does not demand it.
				SetMemberAndMarkChanged(ref _azureResourceGroup, value, "AzureResourceGroup");
			}
		}

		/// <summary>
		/// There are no comments for BuildTaskStage in the schema.
		/// </summary>
		[Display(Name = "BuildTask_BuildTaskStageId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_BuildTaskStageId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 BuildTaskStageId
		{
			[DebuggerStepThrough]
		    get
			{
				return _buildTaskStageId;
			}

			[DebuggerStepThrough]
			set
			{
				// The stage is held only as an integer id; nothing in this class checks that it
				// matches an existing stage record.
				SetMemberAndMarkChanged(ref _buildTaskStageId, value, "BuildTaskStageId");
			}
		}

		/// <summary>
		/// There are no comments for BuildTaskStatus in the schema.
		/// </summary>
		[Display(Name = "BuildTask_BuildTaskStatusId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_BuildTaskStatusId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 BuildTaskStatusId
		{
			[DebuggerStepThrough]
		    get
			{
				return _buildTaskStatusId;
			}

			[DebuggerStepThrough]
			set
			{
				// As with the stage, only the integer id is stored; the status itself is not
				// loaded or checked here.
				SetMemberAndMarkChanged(ref _buildTaskStatusId, value, "BuildTaskStatusId");
			}
		}

		/// <summary>
		/// There are no comments for CreateDate in the schema.
		/// </summary>
		[Display(Name = "BuildTask_CreateDate", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_CreateDate_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.DateTimeOffset CreateDate
		{
			[DebuggerStepThrough]
		    get
			{
				return _createDate;
			}

			[DebuggerStepThrough]
			set
			{
				// Assigning CreateDate replaces the timestamp set in the parameterless
				// constructor, and the change is reported like any other field.
				SetMemberAndMarkChanged(ref _createDate, value, "CreateDate");
			}
		}

		/// <summary>
		/// There are no comments for CRUDTests in the schema.
		/// </summary>
		[Display(Name = "BuildTask_CRUDTests", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_CRUDTests_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Boolean CRUDTests
		{
			[DebuggerStepThrough]
		    get
			{
				return _cRUDTests;
			}

			[DebuggerStepThrough]
			set
			{
				// A Boolean always has a value, so the RequiredValidator above this property never
				// sees an unset field.
				SetMemberAndMarkChanged(ref _cRUDTests, value, "CRUDTests");
			}
		}

		/// <summary>
		/// There are no comments for CustomCodeFile in the schema.
		/// </summary>
		[Display(Name = "BuildTask_CustomCodeFileId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual FileLink CustomCodeFileId
		{
			[DebuggerStepThrough]
		    get
			{
				return _customCodeFileId;
			}

			[DebuggerStepThrough]
			set
			{
				// Setting this to null removes the custom code file from what GetFileLinks yields;
				// a non-null value makes it the first item yielded.
				SetMemberAndMarkChanged(ref _customCodeFileId, value, "CustomCodeFileId");
			}
		}

		/// <summary>
		/// There are no comments for EndDate in the schema.
		/// </summary>
		[Display(Name = "BuildTask_EndDate", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual System.Nullable<System.DateTimeOffset> EndDate
		{
			[DebuggerStepThrough]
		    get
			{
				return _endDate;
			}

			[DebuggerStepThrough]
			set
			{
				// Assigning null clears the end time; the value goes through
				// SetMemberAndMarkChanged like any non-null value.
				SetMemberAndMarkChanged(ref _endDate, value, "EndDate");
			}
		}

		/// <summary>
		/// There are no comments for GeneratedFile in the schema.
		/// </summary>
		[Display(Name = "BuildTask_GeneratedFileId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual FileLink GeneratedFileId
		{
			[DebuggerStepThrough]
		    get
			{
				return _generatedFileId;
			}

			[DebuggerStepThrough]
			set
			{
				// The generated file is yielded second by GetFileLinks when it is not null.
				SetMemberAndMarkChanged(ref _generatedFileId, value, "GeneratedFileId");
			}
		}

		/// <summary>
		/// There are no comments for LinuxHybridBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_LinuxHybridBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_LinuxHybridBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 LinuxHybridBuildOptionId
		{
			[DebuggerStepThrough]
		    get
			{
				return _linuxHybridBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				// Same pattern as the other option ids: an integer reference whose only declared
				// constraint is the RequiredValidator attribute.
				SetMemberAndMarkChanged(ref _linuxHybridBuildOptionId, value, "LinuxHybridBuildOptionId");
			}
		}

		/// <summary>
		/// There are no comments for Preview in the schema.
		/// </summary>
		[Display(Name = "BuildTask_Preview", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_Preview_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Boolean Preview
		{
			[DebuggerStepThrough]
		    get
			{
				return _preview;
			}

			[DebuggerStepThrough]
			set
			{
				// The preview flag and PreviewURL are independent fields; setting one does not
				// change the other.
				SetMemberAndMarkChanged(ref _preview, value, "Preview");
			}
		}

		/// <summary>
		/// There are no comments for PreviewURL in the schema.
		/// </summary>
		[Display(Name = "BuildTask_PreviewURL", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual System.String PreviewURL
		{
			[DebuggerStepThrough]
		    get
			{
				return _previewURL;
			}

			[DebuggerStepThrough]
			set
			{
				// Stored as a plain string; no URL format check takes place in this setter.
				SetMemberAndMarkChanged(ref _previewURL, value, "PreviewURL");
			}
		}

		/// <summary>
		/// There are no comments for ProjectFile in the schema.
		/// </summary>
		[Display(Name = "BuildTask_ProjectFileId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_ProjectFileId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual FileLink ProjectFileId
		{
			[DebuggerStepThrough]
		    get
			{
				return _projectFileId;
			}

			[DebuggerStepThrough]
			set
			{
				// ProjectFileId is the only FileLink property carrying a RequiredValidator, and
				// GetFileLinks yields it last.
				SetMemberAndMarkChanged(ref _projectFileId, value, "ProjectFileId");
			}
		}

		/// <summary>
		/// There are no comments for ServerBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_ServerBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_ServerBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 ServerBuildOptionId
		{
			[DebuggerStepThrough]
		    get
			{
				return _serverBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				SetMemberAndMarkChanged(ref _serverBuildOptionId, value, "ServerBuildOptionId");
			}
		}

		/// <summary>
		/// There are no comments for StartDate in the schema.
		/// </summary>
		[Display(Name = "BuildTask_StartDate", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		public virtual System.Nullable<System.DateTimeOffset> StartDate
		{
			[DebuggerStepThrough]
		    get
			{
				return _startDate;
			}

			[DebuggerStepThrough]
			set
			{
				// StartDate is nullable like EndDate, so a task with no start time keeps null
				// here.
				SetMemberAndMarkChanged(ref _startDate, value, "StartDate");
			}
		}

		/// <summary>
		/// There are no comments for User in the schema.
		/// </summary>
		[Display(Name = "BuildTask_UserId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_UserId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 UserId
		{
			[DebuggerStepThrough]
		    get
			{
				return _userId;
			}

			[DebuggerStepThrough]
			set
			{
				// UserId and UserTariffId are separate integer ids; setting one leaves the other
				// unchanged.
				SetMemberAndMarkChanged(ref _userId, value, "UserId");
			}
		}

		/// <summary>
		/// There are no comments for UserTariff in the schema.
		/// </summary>
		[Display(Name = "BuildTask_UserTariffId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_UserTariffId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 UserTariffId
		{
			[DebuggerStepThrough]
		    get
			{
				return _userTariffId;
			}

			[DebuggerStepThrough]
			set
			{
				SetMemberAndMarkChanged(ref _userTariffId, value, "UserTariffId");
			}
		}

		/// <summary>
		/// There are no comments for WebBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_WebBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_WebBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 WebBuildOptionId
		{
			[DebuggerStepThrough]
		    get
			{
				return _webBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				// WebBuildOptionId, WinBuildOptionId and WinHybridBuildOptionId are separate
				// fields, each with its own RequiredValidator message key.
				SetMemberAndMarkChanged(ref _webBuildOptionId, value, "WebBuildOptionId");
			}
		}

		/// <summary>
		/// There are no comments for WinBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_WinBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_WinBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 WinBuildOptionId
		{
			[DebuggerStepThrough]
		    get
			{
				return _winBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				SetMemberAndMarkChanged(ref _winBuildOptionId, value, "WinBuildOptionId");
			}
		}

		/// <summary>
		/// There are no comments for WinHybridBuildOption in the schema.
		/// </summary>
		[Display(Name = "BuildTask_WinHybridBuildOptionId", ResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]
		[RequiredValidator(MessageTemplateResourceName = "BuildTask_WinHybridBuildOptionId_RequiredMsg", MessageTemplateResourceType = typeof(global::SolveLix.CodeCruiser.Service.Client.Contracts.Properties.ObjectResources))]		
		public virtual System.Int32 WinHybridBuildOptionId
		{
			[DebuggerStepThrough]
		    get
			{
				return _winHybridBuildOptionId;
			}

			[DebuggerStepThrough]
			set
			{
				SetMemberAndMarkChanged(ref _winHybridBuildOptionId, value, "WinHybridBuildOptionId");
			}
		}
		
#region Implementation of IFileLinkContainer

        /// <summary>
        /// An iterator, so nothing runs until the result is enumerated; the properties are read at
        /// that moment, and enumerating twice reads them again.
        /// </summary>
        public IEnumerable<global::BusinessFramework.Client.Contracts.Files.FileLink> GetFileLinks()
        {
            // Each link is checked on its own; for example, if only CustomCodeFileId and
            // ProjectFileId are set, enumeration yields exactly those two, in that order.
            if (CustomCodeFileId != null)
            {
                yield return CustomCodeFileId;
            }
            if (GeneratedFileId != null)
            {
                yield return GeneratedFileId;
            }
            // The fixed order is custom code file, generated file, project file; at most three
            // links come back, and none if all three are null.
            if (ProjectFileId != null)
            {
                yield return ProjectFileId;
            }
        }

#endregion	
		
	} // Class
} // Namespace
