/*
 * Contract for managing a collection of keyed entities: querying all or quick-filtered objects,
 * fetching by one key or several, saving, and deleting. Because it extends ICacheContainer, the
 * same manager can also reload or clear its cache. Deletion checks come in two forms: one returns
 * a single reason through an out parameter, the other appends reasons to a list the caller
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface IObjectCollectionManager<TEntity, in TKey> : ICacheContainer
        where TEntity : IHasKey<TKey>
    {
        bool CacheEnabled { get; }
        bool CanBeDeleted(TEntity obj, out string reason);
        bool CanBeDeletedByKey(TKey key, out string reason);
        void CanBeDeleted(TEntity obj, IList<string> reasons);
        bool DeleteObject(TEntity obj);
        bool DeleteObjectByKey(TKey key);
        event EventHandler<BeforeDeleteObjectEventArgs<TEntity>> BeforeDeleteObject;
        IQueryable<TEntity> GetAllObjects();
        IQueryable<TEntity> GetObjects(QuickFilter quickFilter);
        TEntity GetObjectByKey(TKey key);
        TEntity GetReadOnlyObjectByKey(TKey key);
        /// <summary>
        /// Keys are passed as params, so callers may pass single keys, several keys or an array.
        /// </summary>
        IEnumerable<TEntity> GetObjectsByKey(params TKey[] keys);
        TEntity SaveObject(TEntity obj);
    }
}
