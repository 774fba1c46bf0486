/*
 * Concrete collection manager for TariffPrice objects, published through
 * ITariffPriceCollectionManager. It adds no behaviour to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffPriceCollectionManager : CodeBehind.CodeBehindTariffPriceCollectionManager, ITariffPriceCollectionManager
  {
    /// <summary>
    /// Forwards both services and an explicit false for the base constructor's third argument, the
    /// cacheEnabled flag in the code-behind constructors.
    /// </summary>
    public TariffPriceCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
