/*
 * Provides IBuildTaskStatusCollectionManager through a sealed subclass of
 * CodeBehindBuildTaskStatusCollectionManager. The only member written here is the constructor, so
 * the base class carries all of the working behaviour.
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

	public sealed class BuildTaskStatusCollectionManager : CodeBehindBuildTaskStatusCollectionManager, IBuildTaskStatusCollectionManager
	{
		/// <summary>
		/// Forwards the client factory and message box service unchanged and supplies false as the
		/// third base argument every time, so all instances are configured alike.
		/// </summary>
		public BuildTaskStatusCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
