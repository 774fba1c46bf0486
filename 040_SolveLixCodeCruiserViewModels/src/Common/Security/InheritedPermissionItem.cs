/*
 * Supplies the "inherited" permission option, backed by the shared InheritedPermission model. The
 * private constructor limits instances to the two static fields, which share model and type and so
 * compare equal.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security {
	public sealed class InheritedPermissionItem : PermissionItem {
		public static readonly InheritedPermissionItem FromEntity = new InheritedPermissionItem(() => DisplayResources.InheritedPermission);
		public static readonly InheritedPermissionItem FromEntityField = new InheritedPermissionItem(() => DisplayResources.InheritedPermission);

		private readonly Func<string> _nameFunc;

		private InheritedPermissionItem(Func<string> nameFunc)
			: base(InheritedPermission.Instance) {
			_nameFunc = nameFunc ?? throw new ArgumentNullException(nameof(nameFunc));
		}

		public override string Name {
			// Calls the delegate on every read instead of storing the string at construction.
			get { return _nameFunc(); }
		}

		public override string IconName {
			get {
				return "permission-inherited";
			}
		}
	}
}
