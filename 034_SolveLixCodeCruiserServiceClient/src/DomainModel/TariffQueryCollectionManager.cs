/*
 * Concrete collection manager for TariffQuery objects, published through
 * ITariffQueryCollectionManager. It adds nothing to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffQueryCollectionManager : CodeBehind.CodeBehindTariffQueryCollectionManager, ITariffQueryCollectionManager
  {
    /// <summary>
    /// Passes false explicitly for the base constructor's third argument, which is named
    /// cacheEnabled in the code-behind constructors.
    /// </summary>
    public TariffQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
