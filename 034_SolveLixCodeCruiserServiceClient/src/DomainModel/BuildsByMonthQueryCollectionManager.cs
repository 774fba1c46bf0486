/*
 * Exposes CodeBehindBuildsByMonthQueryCollectionManager as a sealed class implementing
 * IBuildsByMonthQueryCollectionManager. Only a constructor is declared here, so all behaviour
 * reached through the interface is inherited from the base class.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
	using BusinessFramework.Client.Contracts.Connection;
    using BusinessFramework.Client.Contracts.Services.Dialogs;
    using BusinessFramework.Contracts;
	using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
	using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Contracts;

	public sealed class BuildsByMonthQueryCollectionManager : CodeBehindBuildsByMonthQueryCollectionManager, IBuildsByMonthQueryCollectionManager
	{
		/// <summary>
		/// Passes the client factory and message box service through unchanged and fixes the third
		/// base argument at false, so callers cannot change that setting.
		/// </summary>
		public BuildsByMonthQueryCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
