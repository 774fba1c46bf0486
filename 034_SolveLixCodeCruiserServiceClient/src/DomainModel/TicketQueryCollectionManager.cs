/*
 * Concrete collection manager for TicketQuery objects, exposed as ITicketQueryCollectionManager.
 * All of its behaviour comes from the code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TicketQueryCollectionManager : CodeBehind.CodeBehindTicketQueryCollectionManager, ITicketQueryCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the code-behind's cacheEnabled flag, so the manager
    /// is constructed with caching turned off.
    /// </summary>
    public TicketQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
