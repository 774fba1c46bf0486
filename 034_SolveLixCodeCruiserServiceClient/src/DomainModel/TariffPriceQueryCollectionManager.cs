/*
 * Concrete collection manager for TariffPriceQuery objects, exposed as
 * ITariffPriceQueryCollectionManager. It has no members beyond its constructor.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffPriceQueryCollectionManager : CodeBehind.CodeBehindTariffPriceQueryCollectionManager, ITariffPriceQueryCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the code-behind's cacheEnabled flag, which matches
    /// the other tariff managers rather than the setting-property manager.
    /// </summary>
    public TariffPriceQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
