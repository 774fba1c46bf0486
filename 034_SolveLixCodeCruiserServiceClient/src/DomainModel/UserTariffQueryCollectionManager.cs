/*
 * Concrete collection manager for UserTariffQuery objects, published through
 * IUserTariffQueryCollectionManager. It has no members beyond its constructor.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserTariffQueryCollectionManager : CodeBehind.CodeBehindUserTariffQueryCollectionManager, IUserTariffQueryCollectionManager
  {
    /// <summary>
    /// Forwards the client factory and message box service, and passes false for the base
    /// constructor's third argument, named cacheEnabled in the code-behind constructors.
    /// </summary>
    public UserTariffQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
