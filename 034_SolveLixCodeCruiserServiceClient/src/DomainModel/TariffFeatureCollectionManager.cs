/*
 * Concrete collection manager for TariffFeature objects, published through
 * ITariffFeatureCollectionManager. It has no members of its own.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TariffFeatureCollectionManager : CodeBehind.CodeBehindTariffFeatureCollectionManager, ITariffFeatureCollectionManager
  {
    /// <summary>
    /// Sets the third base argument, the code-behind's cacheEnabled flag, explicitly to false
    /// rather than relying on its default.
    /// </summary>
    public TariffFeatureCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
