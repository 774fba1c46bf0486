/*
 * Creates the global permissions area view model for a GlobalPermissionsViewModel parent.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IGlobalPermissionsAreaViewModelFactory
    {
        GlobalPermissionsAreaViewModel Create(GlobalPermissionsViewModel parent);
    }
}
