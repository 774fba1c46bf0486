/*
 * Tree node for a GlobalPermission model. It sets a fixed icon and a resource tooltip, and takes
 * its type names from the generic permission base.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security
{
	[global::SolveLix.ViewModels.TreeView.Attributes.AddNew(typeof(global::SolveLix.CodeCruiser.ViewModels.Properties.Resources), "GlobalPermission", NameSuffix = "NewGlobalPermission", IconFileName = "permission-global")]
	public class GlobalPermissionViewModel : GlobalPermissionViewModel<GlobalPermission, GlobalPermissionProperties>
	{
		public GlobalPermissionViewModel(GlobalPermission model) :
			base(model)
		{

		}

		public override string DefaultIconName
		{
			// This key matches the IconFileName in the AddNew attribute above.
			get { return "permission-global"; }
		}

		public override string IconToolTip
		{
			get
			{
				return global::SolveLix.CodeCruiser.ViewModels.Properties.Resources.GlobalPermission_ToolTip;
			}
		}
	}
}
