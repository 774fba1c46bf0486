/*
 * Concrete collection manager for TicketComment objects, exposed as
 * ITicketCommentCollectionManager. It has no members of its own.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TicketCommentCollectionManager : CodeBehind.CodeBehindTicketCommentCollectionManager, ITicketCommentCollectionManager
  {
    /// <summary>
    /// Passes false as the third base argument, the cacheEnabled flag in the code-behind
    /// constructors, rather than leaving it at its default.
    /// </summary>
    public TicketCommentCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
