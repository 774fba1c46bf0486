/*
 * Concrete collection manager for UserTariffFeatureQuery objects, exposed as
 * IUserTariffFeatureQueryCollectionManager. It inherits all of its behaviour from the code-behind
 * base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserTariffFeatureQueryCollectionManager : CodeBehind.CodeBehindUserTariffFeatureQueryCollectionManager, IUserTariffFeatureQueryCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the code-behind's cacheEnabled flag, matching every
    /// other tariff-related manager in this namespace.
    /// </summary>
    public UserTariffFeatureQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
