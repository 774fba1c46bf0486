/*
 * Concrete collection manager for TariffFeatureQuery objects, exposed as
 * ITariffFeatureQueryCollectionManager. It inherits everything from its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffFeatureQueryCollectionManager : CodeBehind.CodeBehindTariffFeatureQueryCollectionManager, ITariffFeatureQueryCollectionManager
  {
    /// <summary>
    /// Hands both services to the base constructor and passes false for its third argument, which
    /// the code-behind constructors name cacheEnabled.
    /// </summary>
    public TariffFeatureQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
