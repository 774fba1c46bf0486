/*
 * Exposes a file-uploader control's settings to the property grid. Four basic settings pass
 * straight through to Model. The constructor also reads the given entity's property members once
 * and sorts them by data type into three candidate lists: String, Long and DateTime. Those lists
 * are built a single time, so members added to the entity later do not show up in them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties {
	public sealed class FileUploaderPropertiesViewModel : ControlPropertiesViewModel<FileUploaderProperties> {

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IReadOnlyCollection<IUniqueTypedMember> _fileNameFields;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IReadOnlyCollection<IUniqueTypedMember> _totalSizeFileFields;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IReadOnlyCollection<IUniqueTypedMember> _modifiedTimeFileFields;

		/// <summary>
		/// A null entity yields three empty lists and returns early, so PropertyMembers is never
		/// read. Otherwise each Where(...).ToList() copies the matching members as they are at this
		/// moment.
		/// </summary>
		public FileUploaderPropertiesViewModel(PropertyControlViewModel parent, ITreeItemTypeDefinition entity) : base(parent) {
			if (entity == null) {
				_fileNameFields = new List<IEntityField>(0);
				_totalSizeFileFields = new List<IEntityField>(0);
				_modifiedTimeFileFields = new List<IEntityField>(0);
				return;
			}

			// Only String members are offered for the full file name.
			_fileNameFields = entity.PropertyMembers.Where(o => o.DataTypeKey == DataTypeGuids.String).ToList();
			// Only Long members qualify for the total size, the type a file's length has.
			_totalSizeFileFields = entity.PropertyMembers.Where(o => o.DataTypeKey == DataTypeGuids.Long).ToList();
			// Only DateTime members are offered for the modified time.
			_modifiedTimeFileFields = entity.PropertyMembers.Where(o => o.DataTypeKey == DataTypeGuids.DateTime).ToList();
		}

		/// <summary>
		/// Like the other settings in this class, the setter writes to Model and raises no change
		/// notification of its own.
		/// </summary>
		[Display(ResourceType = typeof(DisplayResources), Name = "FileUploaderInitialDirectory", Description ="FileUploaderInitialDirectoryDesc", GroupName = "Basic", Order = 1)]
		public string InitialDirectory {
			get { return Model.InitialDirectory; }
			set { Model.InitialDirectory = value; }
		}

		[Display(ResourceType = typeof(DisplayResources), Name = "FileUploaderFilter", Description = "FileUploaderFilterDesc", GroupName = "Basic", Order = 2)]
		public string Filter {
			get { return Model.Filter; }
			set { Model.Filter = value; }
		}

		[Display(ResourceType = typeof(DisplayResources), Name = "FileUploaderTitle", Description = "FileUploaderTitleDesc", GroupName = "Basic", Order = 3)]
		public string Title {
			get { return Model.Title; }
			set { Model.Title = value; }
		}

		/// <summary>
		/// There is no range check here, so 0 or a negative size is stored in Model unchanged.
		/// </summary>
		[Display(ResourceType = typeof(DisplayResources), Name = "FileUploaderMaxFileSizeInMb", Description = "FileUploaderMaxFileSizeInMbDesc", GroupName = "Basic", Order = 4)]
		public int MaxFileSizeInMb {
			get { return Model.MaxFileSizeInMb; }
			set { Model.MaxFileSizeInMb = value; }
		}

		/// <summary>
		/// Hidden from the property grid; it returns the String-member list built in the
		/// constructor.
		/// </summary>
		[Browsable(false)]
		public IReadOnlyCollection<IUniqueTypedMember> FullFileNameFields => _fileNameFields;

		[Browsable(false)]
		public IReadOnlyCollection<IUniqueTypedMember> TotalSizeFileFields => _totalSizeFileFields;

		[Browsable(false)]
		public IReadOnlyCollection<IUniqueTypedMember> ModifiedTimeFileFields => _modifiedTimeFileFields;
	}
}
