/*
 * Tree node for the user-created permissions that GlobalPermissionsAreaViewModel creates and
 * allows to be deleted. It also matches the only child type supported by
 * GlobalPermissionsViewModel, and GetPermissions collects its properties.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

[AddNew(typeof(Resources), "GlobalPermission", NameSuffix = "NewGlobalPermission",IconFileName = "permission-global")]
public class UserGlobalPermissionViewModel : GlobalPermissionViewModel<UserGlobalPermission, UserGlobalPermissionProperties>
{
    public UserGlobalPermissionViewModel(UserGlobalPermission model)
        : base(model)
    {
    }

    /// <summary>
    /// Matches the IconFileName in the AddNew attribute, so new and existing entries look the same.
    /// </summary>
    public override string DefaultIconName => @"permission-global";
    public override string IconToolTip => Resources.GlobalPermission_ToolTip!;
}
