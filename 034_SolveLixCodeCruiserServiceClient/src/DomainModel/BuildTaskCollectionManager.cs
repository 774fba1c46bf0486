/*
 * Offers CodeBehindBuildTaskCollectionManager as a sealed class implementing
 * IBuildTaskCollectionManager. Apart from the constructor there is no code here, so all behaviour
 * is inherited.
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

	public sealed class BuildTaskCollectionManager : CodeBehindBuildTaskCollectionManager, IBuildTaskCollectionManager
	{
		/// <summary>
		/// Hands both injected services to the base constructor and always passes false as the
		/// third argument, so no caller can choose another value.
		/// </summary>
		public BuildTaskCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
