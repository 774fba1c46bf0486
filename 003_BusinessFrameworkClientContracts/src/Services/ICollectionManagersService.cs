/*
 * Contract for a scoped service that returns the object collection manager for an entity type and
 * its key type.
 */
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Contracts;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface ICollectionManagersService
    {
        /// <summary>
        /// The constraint requires TEntity to implement IHasKey&lt;TKey&gt;, which ties the entity
        /// to the key type given.
        /// </summary>
        IObjectCollectionManager<TEntity, TKey> Get<TEntity, TKey>()
            where TEntity : IHasKey<TKey>;
    }
}
