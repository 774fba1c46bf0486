/*
 * Supplies the concrete operation-lock collection manager: a sealed class over its CodeBehind
 * base, whose constructor forwards the client factory and message box service, plus a constant
 * false, unchanged.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
	using BusinessFramework.Client.Contracts.Connection;
	using BusinessFramework.Client.Contracts.Services.Dialogs;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

	public sealed class SysOperationLockCollectionManager : CodeBehind.CodeBehindSysOperationLockCollectionManager, ISysOperationLockCollectionManager
	{
		public SysOperationLockCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
