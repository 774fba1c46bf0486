using System;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Common.Services
{
	/// <summary>
	/// Hands out the collection manager registered for an entity type in this scope.
	/// </summary>
	public sealed class CollectionManagersService : ICollectionManagersService
	{
		private readonly IServiceProvider _provider;

		public CollectionManagersService(IServiceProvider provider)
		{
			_provider = provider;
		}

		public IObjectCollectionManager<TEntity, TKey> Get<TEntity, TKey>() where TEntity : IHasKey<TKey>
		{
			return _provider.GetRequiredService<IObjectCollectionManager<TEntity, TKey>>();
		}
	}
}
