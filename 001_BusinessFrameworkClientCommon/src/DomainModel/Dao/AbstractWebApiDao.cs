/*
 * Points the HTTP data-access base at a controller named after the entity plus an Api suffix,
 * unless a name is given.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Common.DomainModel.Dao
{
	public class AbstractWebApiDao<T, TKey> : AbstractHttpDao<T, TKey>
		where T : class, IHasKey<TKey>
	{
		public AbstractWebApiDao(
			IControllerClientFactory clientFactory,
			IMessageBoxService messageBoxService, 
			string controllerName = null)
			: base(clientFactory, messageBoxService, controllerName ?? $"{typeof(T).Name}Api")
		{
		}
	}
}
