/*
 * Seals CodeBehindBuildOptionCollectionManager and exposes it through
 * IBuildOptionCollectionManager. Nothing is overridden or added beyond the constructor, so every
 * call made through the interface runs inherited code.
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

	public sealed class BuildOptionCollectionManager : CodeBehindBuildOptionCollectionManager, IBuildOptionCollectionManager
	{
		/// <summary>
		/// Forwards the client factory and message box service unchanged and fixes the base class's
		/// third argument at false for every instance.
		/// </summary>
		public BuildOptionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
