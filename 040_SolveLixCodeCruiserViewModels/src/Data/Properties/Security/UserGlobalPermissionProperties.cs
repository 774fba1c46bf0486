/*
 * Binds the shared global permission properties to user global permissions and their view model,
 * adding nothing.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Security;

public class UserGlobalPermissionProperties : GlobalPermissionProperties<UserGlobalPermission, UserGlobalPermissionViewModel>
{
}
