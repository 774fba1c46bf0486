/*
 * Concrete collection manager for Unit objects, published through IUnitCollectionManager. It
 * inherits everything from its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UnitCollectionManager : CodeBehind.CodeBehindUnitCollectionManager, IUnitCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the cacheEnabled flag in the code-behind
    /// constructors, instead of relying on the default.
    /// </summary>
    public UnitCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
