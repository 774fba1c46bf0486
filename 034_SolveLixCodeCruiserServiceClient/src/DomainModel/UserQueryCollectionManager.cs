/*
 * Concrete collection manager for UserQuery objects, exposed as IUserQueryCollectionManager. All
 * of its behaviour comes from the code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserQueryCollectionManager : CodeBehind.CodeBehindUserQueryCollectionManager, IUserQueryCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, which the code-behind constructors name
    /// cacheEnabled, so this manager is built with caching off.
    /// </summary>
    public UserQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
