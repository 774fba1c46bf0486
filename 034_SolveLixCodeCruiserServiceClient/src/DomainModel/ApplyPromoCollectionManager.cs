/*
 * Makes the ApplyPromo collection manager available as a sealed class implementing
 * IApplyPromoCollectionManager. Its body holds only a constructor, so all working behaviour comes
 * from CodeBehindApplyPromoCollectionManager.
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

	public sealed class ApplyPromoCollectionManager : CodeBehindApplyPromoCollectionManager, IApplyPromoCollectionManager
	{
		/// <summary>
		/// Passes both dependencies straight to the base constructor and always adds false as the
		/// third argument, so every instance gets that same setting.
		/// </summary>
		public ApplyPromoCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}
	}
}
