/*
 * Creates a new UserManagementService instance and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Services.UserManagement;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IUserManagementServiceFactory
    {
        UserManagementService Create();
    }
}
