/*
 * Concrete collection manager for TariffOptionQuery objects, exposed as
 * ITariffOptionQueryCollectionManager. It adds nothing to the code-behind base class.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffOptionQueryCollectionManager : CodeBehind.CodeBehindTariffOptionQueryCollectionManager, ITariffOptionQueryCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the cacheEnabled flag in the code-behind
    /// constructors, so this manager is built with caching off.
    /// </summary>
    public TariffOptionQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
