/*
 * Concrete collection manager for UserTariff objects, exposed as IUserTariffCollectionManager. It
 * adds nothing to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class UserTariffCollectionManager : CodeBehind.CodeBehindUserTariffCollectionManager, IUserTariffCollectionManager
  {
    /// <summary>
    /// Hands both services to the base constructor along with false as its third argument, the
    /// cacheEnabled flag in the code-behind constructors.
    /// </summary>
    public UserTariffCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, false)
    { }
  }
}
