/*
 * Concrete collection manager for SysUser objects, published through ISysUserCollectionManager. It
 * adds no behaviour to its code-behind base.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class SysUserCollectionManager : CodeBehind.CodeBehindSysUserCollectionManager, ISysUserCollectionManager
  {
    /// <summary>
    /// Forwards only the client factory and message box service, so the base constructor's third
    /// argument keeps its default value.
    /// </summary>
    public SysUserCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService)
    { }
  }
}
