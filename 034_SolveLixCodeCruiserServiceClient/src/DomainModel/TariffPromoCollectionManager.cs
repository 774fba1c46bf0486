/*
 * Concrete collection manager for TariffPromo objects, exposed as ITariffPromoCollectionManager.
 * All of its behaviour comes from the code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffPromoCollectionManager : CodeBehind.CodeBehindTariffPromoCollectionManager, ITariffPromoCollectionManager
  {
    /// <summary>
    /// Forwards the client factory and message box service, and sets the third base argument, the
    /// cacheEnabled flag in the code-behind constructors, to false.
    /// </summary>
    public TariffPromoCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
