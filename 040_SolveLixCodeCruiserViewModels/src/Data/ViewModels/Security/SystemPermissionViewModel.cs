/*
 * Tree node for a SystemGlobalPermission model, with its own system icon and system tooltip. Its
 * AddNew attribute uses the same resource key, name suffix and icon as the user permission node.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

[AddNew(
    typeof(Resources),
    "GlobalPermission",
    NameSuffix = "NewGlobalPermission",
    IconFileName = "permission-global")]
public class SystemPermissionViewModel : GlobalPermissionViewModel<SystemGlobalPermission, SystemPermissionProperties>
{
    public SystemPermissionViewModel(SystemGlobalPermission model)
        : base(model)
    {
    }

    /// <summary>
    /// The icon here differs from the permission-global icon named in the attribute above.
    /// </summary>
    public override string DefaultIconName => @"permission-system";
    public override string IconToolTip => Resources.GlobalPermission_SystemToolTip!;
}
