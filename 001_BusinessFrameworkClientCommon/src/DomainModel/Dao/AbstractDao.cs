/*
 * Defines the data-access contract for entities that carry a key of type TKey. Subclasses must
 * supply queries for all objects, filtered queries from a string filter, and lookups by one key or
 * by an array of keys. Create, update, delete and last-modified operations throw
 * NotImplementedException unless a subclass overrides them.
 */
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessFramework.Client.Common.DomainModel.Dao
{
    public abstract partial class AbstractDao<TEntity, TKey> where TEntity : IHasKey<TKey>
    {
        public abstract IQueryable<TEntity> GetAllObjects();
        public abstract IQueryable<TEntity> GetObjects(string filter);
        public abstract TEntity GetByKey(TKey key);

        public abstract IEnumerable<TEntity> GetByKeys(TKey[] keys);

        /// <summary>
        /// Passes each item to SaveObject in sequence order. An exception from one item stops the
        /// remaining items from being passed.
        /// </summary>
        public void SaveObjects<U>(IEnumerable<U> objects) where U : TEntity, IAbstractDataObject
        {
            foreach(var obj in objects)
            {
               SaveObject(obj);
            }
        }

        public virtual TEntity CreateObject(TEntity obj)
        {
            throw new NotImplementedException();
        }
        
        public virtual TEntity UpdateObject(TEntity obj)
        {
            throw new NotImplementedException();
        }

        public virtual bool DeleteObject(TEntity obj)
        {
            throw new NotImplementedException();
        }

        public virtual DateTime? GetLastModified(int id)
        {
            throw new NotImplementedException();
        }
    }
}
