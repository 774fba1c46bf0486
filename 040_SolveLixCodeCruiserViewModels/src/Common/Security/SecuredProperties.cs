using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security {
	public abstract class SecuredProperties<T, TViewModel> : BaseProperties<T, TViewModel>
		where T : class, ISecuredTreeItem, ITreeItemModel
		where TViewModel : ITreeItemViewModel {
		// Read
		[GUIPermission(ItemsSourceBinding = "ReadPermissions", CanEditAsSystem = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "ReadPermission", Description = "ReadPermissionDesc", GroupName = "Security", Order = 22)]
		public virtual Permission Read {
			get { return Model.Security.GetPermission(SecurityPermission.Read); }
			set {
				Model.Security.SetPermission(SecurityPermission.Read, value);
				// Raises IsReadNotPrivate along with Read because the Update and Delete editors
				// take their enabled state from it. Create, Update and Delete are raised as well,
				// but Execute is not.
				OnPropertiesChanged(nameof(Read), nameof(IsReadNotPrivate), nameof(Create), nameof(Update), nameof(Delete));
			}
		}

		/// <summary>   Gets a value indicating whether this object is read not private. </summary>
		/// <value> true if this object is read not private, false if not. </value>
		[Browsable(false)]
		public bool IsReadNotPrivate {
			// Compares against the PrivatePermission singleton, so any other value, including an
			// inherited or global one, counts as not private.
			get { return Read != PrivatePermission.Instance; }
		}

		// Create
		[GUIPermission(ItemsSourceBinding = "CreatePermissions", CanEditAsSystem = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "CreatePermission", Description = "CreatePermissionDesc", GroupName = "Security", Order = 21)]
		public virtual Permission Create {
			get { return Model.Security.GetPermission(SecurityPermission.Create); }
			set {
				Model.Security.SetPermission(SecurityPermission.Create, value);
				OnPropertyChanged(nameof(Create));
			}
		}

		// Update
		[GUIPermission(ItemsSourceBinding = "UpdatePermissions", IsEnabledBinding = "IsReadNotPrivate", CanEditAsSystem = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "UpdatePermission", Description = "UpdatePermissionDesc", GroupName = "Security", Order = 23)]
		public virtual Permission Update {
			get { return Model.Security.GetPermission(SecurityPermission.Update); }
			set {
				Model.Security.SetPermission(SecurityPermission.Update, value);
				OnPropertyChanged(nameof(Update));
			}
		}

		// Delete
		[GUIPermission(ItemsSourceBinding = "DeletePermissions", IsEnabledBinding = "IsReadNotPrivate", CanEditAsSystem = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "DeletePermission", Description = "DeletePermissionDesc", GroupName = "Security", Order = 24)]
		public virtual Permission Delete {
			get { return Model.Security.GetPermission(SecurityPermission.Delete); }
			set {
				Model.Security.SetPermission(SecurityPermission.Delete, value);
				OnPropertyChanged(nameof(Delete));
			}
		}

		// Execute
		[GUIPermission(ItemsSourceBinding = "ExecutePermissions", CanEditAsSystem = true)]
		[Display(ResourceType = typeof(DisplayResources), Name = "ExecutePermission", Description = "ExecutePermissionDesc", GroupName = "Security", Order = 25)]
		public virtual Permission Execute {
			get { return Model.Security.GetPermission(SecurityPermission.Execute); }
			set {
				Model.Security.SetPermission(SecurityPermission.Execute, value);
				OnPropertyChanged(nameof(Execute));
			}
		}

		protected IEnumerable<IPermissionItem> GetGlobalPermissions() {
			// Nothing here runs until the sequence is enumerated, so the parent module is looked
			// up again on each enumeration and reflects its current global permissions.
			var global = ViewModel.GetParent<ModuleViewModel>().GlobalPermissions;

			foreach (var item in global.GetPermissions()) {
				yield return item;
			}
		}

		/// <summary>   Gets the inherited permission item. </summary>
		/// <value>   The inherited permission item, or null if there is none. </value>
		[Browsable(false)]
		public virtual IPermissionItem InheritedPermission {
			// Null keeps the inherited option out of every list. A subclass returns an item such
			// as InheritedPermissionItem.FromEntity to add it.
			get { return null; }
		}

		[Browsable(false)]
		public virtual IPermissionItem FromParentPermission {
			// Same contract as InheritedPermission, for the from-parent option.
			get { return null; }
		}

		/// <summary>
		/// The names of these list properties match the ItemsSourceBinding strings in the
		/// GUIPermission attributes above, so a rename must change both. Unlike the other four
		/// lists, this one cannot be overridden.
		/// </summary>
		[Browsable(false)]
		public IEnumerable<IPermissionItem> CreatePermissions {
			get { return GetPermissions(SecurityPermission.Create, InheritedPermission, FromParentPermission); }
		}

		[Browsable(false)]
		public virtual IEnumerable<IPermissionItem> ReadPermissions {
			get { return GetPermissions(SecurityPermission.Read, InheritedPermission, FromParentPermission); }
		}

		[Browsable(false)]
		public virtual IEnumerable<IPermissionItem> UpdatePermissions {
			get { return GetPermissions(SecurityPermission.Update, InheritedPermission, FromParentPermission); }
		}

		[Browsable(false)]
		public virtual IEnumerable<IPermissionItem> DeletePermissions {
			get { return GetPermissions(SecurityPermission.Delete, InheritedPermission, FromParentPermission); }
		}

		[Browsable(false)]
		public virtual IEnumerable<IPermissionItem> ExecutePermissions {
			get { return GetPermissions(SecurityPermission.Execute, InheritedPermission, FromParentPermission); }
		}

		/// <summary>   Gets the selectable permissions. </summary>
		/// <returns>   The selectable permissions. </returns>
		private IEnumerable<IPermissionItem> GetPermissions(SecurityPermission permission, IPermissionItem inheritedItem = null, IPermissionItem fromParentItem = null) {
			yield return PrivatePermissionItem.Instance;

			if (fromParentItem != null)
				yield return fromParentItem;

			// Read from the model at enumeration time and wrapped in a new item on each pass.
			var autoGenerated = Model.Security.GetAutoGenerated(permission);
			if (autoGenerated != null)
				yield return new AutoGeneratedPermissionItem(autoGenerated);

			if (inheritedItem != null)
				yield return inheritedItem;

			foreach (var item in GetGlobalPermissions()) {
				yield return item;
			}
		}
	}
}
