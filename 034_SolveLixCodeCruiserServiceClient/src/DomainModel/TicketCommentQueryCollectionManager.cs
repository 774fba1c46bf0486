/*
 * Concrete collection manager for TicketCommentQuery objects, published through
 * ITicketCommentQueryCollectionManager. It adds nothing to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class TicketCommentQueryCollectionManager : CodeBehind.CodeBehindTicketCommentQueryCollectionManager, ITicketCommentQueryCollectionManager
  {
    /// <summary>
    /// Forwards both services and sets the base constructor's third argument, which the code-behind
    /// constructors call cacheEnabled, to false.
    /// </summary>
    public TicketCommentQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
