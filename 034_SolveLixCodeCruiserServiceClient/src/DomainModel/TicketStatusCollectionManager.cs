/*
 * Concrete collection manager for TicketStatus objects, exposed as ITicketStatusCollectionManager.
 * It has no members beyond its constructor.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TicketStatusCollectionManager : CodeBehind.CodeBehindTicketStatusCollectionManager, ITicketStatusCollectionManager
  {
    /// <summary>
    /// Hands the base constructor both services and an explicit false for its third argument, named
    /// cacheEnabled in the code-behind constructors.
    /// </summary>
    public TicketStatusCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
