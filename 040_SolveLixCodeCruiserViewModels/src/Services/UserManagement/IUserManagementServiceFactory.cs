namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    /// <summary>
    /// IUserManagementServiceFactory
    /// </summary>
    public interface IUserManagementServiceFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        UserManagementService Create();
    }
}
