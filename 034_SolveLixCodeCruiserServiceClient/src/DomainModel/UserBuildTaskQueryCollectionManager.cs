/*
 * Concrete collection manager for UserBuildTaskQuery objects, exposed as
 * IUserBuildTaskQueryCollectionManager. It adds no behaviour to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserBuildTaskQueryCollectionManager : CodeBehind.CodeBehindUserBuildTaskQueryCollectionManager, IUserBuildTaskQueryCollectionManager
  {
    /// <summary>
    /// Forwards the client factory and message box service with false as the base constructor's
    /// third argument, the code-behind's cacheEnabled flag.
    /// </summary>
    public UserBuildTaskQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
