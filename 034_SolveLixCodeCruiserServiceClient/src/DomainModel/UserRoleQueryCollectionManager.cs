/*
 * Concrete collection manager for UserRoleQuery objects, published through
 * IUserRoleQueryCollectionManager. It has no members of its own.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserRoleQueryCollectionManager : CodeBehind.CodeBehindUserRoleQueryCollectionManager, IUserRoleQueryCollectionManager
  {
    /// <summary>
    /// Sets the third base argument, the cacheEnabled flag in the code-behind constructors,
    /// explicitly to false, unlike the SysUserRole manager, which leaves it at its default.
    /// </summary>
    public UserRoleQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
