/*
 * Seals CodeBehindBuilderLeaseCollectionManager and exposes it as an
 * IBuilderLeaseCollectionManager. The class adds no members besides its constructor, so all of its
 * behaviour comes from the base class.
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

	public sealed class BuilderLeaseCollectionManager : CodeBehindBuilderLeaseCollectionManager, IBuilderLeaseCollectionManager
	{
		/// <summary>
		/// Hands both dependencies to the base constructor and always passes false as the third
		/// argument, so every instance is built with that same setting.
		/// </summary>
		public BuilderLeaseCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
