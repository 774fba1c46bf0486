/*
 * Checks for, adds or ensures user management, each reporting a bool; EnsureUserManagement's
 * interactive flag is false when omitted.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IUserManagementService
    {
        bool HasUserManagement();
        bool AddUserManagement();
        bool EnsureUserManagement(bool interactive = false);
    }
}
