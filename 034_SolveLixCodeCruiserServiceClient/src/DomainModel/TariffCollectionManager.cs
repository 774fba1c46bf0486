/*
 * Concrete collection manager for Tariff objects, exposed as ITariffCollectionManager. All of its
 * behaviour comes from the code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffCollectionManager : CodeBehind.CodeBehindTariffCollectionManager, ITariffCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the cacheEnabled flag in the code-behind
    /// constructors, unlike the setting-property manager, which passes true.
    /// </summary>
    public TariffCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
