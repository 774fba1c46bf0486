/*
 * Provides the single private-permission option, wrapping PrivatePermission.Instance with a fixed
 * icon key and a resource-backed name. The private constructor keeps Instance the only object.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security {
	public sealed class PrivatePermissionItem : PermissionItem {
		public static readonly PrivatePermissionItem Instance = new PrivatePermissionItem();

		private PrivatePermissionItem() : base(PrivatePermission.Instance) {
		}

		public override string IconName {
			get {
				return "permission-private";
			}
		}

		public override string Name {
			get { return DisplayResources.PrivatePermission; }
		}
	}
}
