/*
 * Closes the generic permission properties over GlobalPermission and its view model, adding no
 * members.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Security
{
	public class GlobalPermissionProperties : GlobalPermissionProperties<GlobalPermission,GlobalPermissionViewModel> {}
}
