/*
 * Looks up stored settings through the base collection manager, narrowing them to one user's
 * entries.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
	using System.Collections.Generic;
	using System.Linq;
	using BusinessFramework.Client.Contracts.Connection;
	using BusinessFramework.Client.Contracts.Services.Dialogs;
	using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

	public sealed class SysSettingCollectionManager : CodeBehind.CodeBehindSysSettingCollectionManager, ISysSettingCollectionManager
	{
		public SysSettingCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
			: base(clientFactory, messageBoxService, false)
		{
		}

		/// <summary>
		/// The settings stored for the user; null gives the settings that belong to no user.
		/// </summary>
		public IList<SysSetting> GetUserSettings(int? userId)
		{
			// Every object is fetched first and filtered in memory, so the cost grows with all
			// settings, not just this user's; ToList returns a new list on each call.
			return GetAllObjects().Where(o => o.UserId == userId).ToList();
		}
	}
}
