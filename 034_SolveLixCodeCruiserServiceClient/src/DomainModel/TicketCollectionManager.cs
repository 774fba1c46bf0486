/*
 * Concrete collection manager for Ticket objects, exposed as ITicketCollectionManager. It inherits
 * all of its behaviour from the code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TicketCollectionManager : CodeBehind.CodeBehindTicketCollectionManager, ITicketCollectionManager
  {
    /// <summary>
    /// Gives the base constructor both services plus false as its third argument, the cacheEnabled
    /// flag in the code-behind constructors.
    /// </summary>
    public TicketCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
