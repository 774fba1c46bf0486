/*
 * Supplies the permission option meaning "take it from the parent". It wraps the shared
 * FromParentPermission model, has a fixed icon key, and fetches its display name again on each
 * read.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security {
	public sealed class FromParentPermissionItem : PermissionItem {
		/// <summary>
		/// Both instances wrap the same model and are the same type, so PermissionItem equality
		/// treats them as equal.
		/// </summary>
		public static readonly FromParentPermissionItem FromEntity = new FromParentPermissionItem(() => DisplayResources.ParentPermission);
		public static readonly FromParentPermissionItem FromDataQuery = new FromParentPermissionItem(() => DisplayResources.ParentPermission);

		private readonly Func<string> _nameFunc;

		private FromParentPermissionItem(Func<string> nameFunc)
			: base(FromParentPermission.Instance) {
			_nameFunc = nameFunc ?? throw new ArgumentNullException(nameof(nameFunc));
		}

		public override string Name {
			get { return _nameFunc(); }
		}

		public override string IconName {
			get {
				return "permission-from-parent";
			}
		}
	}
}
