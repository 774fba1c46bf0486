using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    /// <summary>
    /// Collection manager of data objects keyed by an Id.
    /// </summary>
    public interface IClassicCollectionManager<TEntity, TKey> : IObjectCollectionManager<TEntity, TKey>
        where TEntity : IHasKey<TKey>
    {
    }
}
