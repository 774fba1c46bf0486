/*
 * Manages a typed collection of business objects on top of an AbstractDao, with optional in-memory
 * caching. When CacheEnabled is set, the first GetAllObjects loads everything through the DAO.
 * After that, reads, key lookups and quick-filter searches run over that list. When caching is
 * off, every call goes to the DAO. Create, update and delete call the DAO, then record the key's
 * status, reset the registered indexes and linked caches, patch the loaded list, and raise
 * ObjectsUpdated with the batch. Deletion first collects veto reasons from BeforeDeleteObject
 * handlers and from CanBeDeleted, then runs under an object edit lock.
 */
using BusinessFramework.Client.Common.DomainModel.Dao;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Exceptions;
using BusinessFramework.Client.Contracts.Utils.Localization;
using BusinessFramework.Contracts;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Linq.Dynamic.Core;
using System.Reflection;

namespace BusinessFramework.Client.Common.DomainModel
{
    public abstract partial class ObjectCollectionManager<T, TKey> : IObjectCollectionManager<T, TKey>, ICacheContainer where T : BaseObject<TKey>
    {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _allObjectsRead;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<T> _allObjects = new List<T>();

		/// <summary>
		/// Indexes created through CreateIndex and CreateUniqueIndex. Every write calls ReloadCache
		/// on each of them.
		/// </summary>
		private readonly List<ICacheContainer> _indexes = new List<ICacheContainer>();

		private readonly object _objectsUpdatedLock = new object();
		/// <summary>
		/// Keys changed since the last notification, each with its latest status. Changes are
		/// recorded only while _objectsUpdatedEventHandler is non-null.
		/// </summary>
		private readonly Dictionary<object, UpdateStatus> _updatedObjects = new Dictionary<object, UpdateStatus>();
		private ObjectsUpdatedEventHandler _objectsUpdatedEventHandler;

        protected ObjectCollectionManager(AbstractDao<T, TKey> daoObject, bool cacheEnabled = false)
		{
            CacheEnabled = cacheEnabled;
            Dao = daoObject ?? throw new ArgumentNullException(nameof(daoObject));
		}

		protected AbstractDao<T, TKey> Dao { get; }
		
		public bool CacheEnabled { get; }
		
		public virtual IQueryable<T> GetAllObjects()
		{
			if (CacheEnabled)
			{
				if (!_allObjectsRead)
				{
					ReadAllObjects();
				}

				// Returns a query over the live list, which later create, update and delete calls
				// modify in place.
				return _allObjects.AsQueryable();
			}
			else
			{
				return Dao.GetAllObjects();
			}
		}

		public IQueryable<T> GetObjects(QuickFilter filter)
		{
			if (filter == null || string.IsNullOrWhiteSpace(filter.SearchString))
			{
				return GetAllObjects();
			}
			if (CacheEnabled)
            {
				// Builds a dynamic LINQ predicate that joins the string form of every browsable
				// public property (or only those named in filter.Fields) with spaces and tests for
				// the search text case-insensitively. For properties A and B it yields
				// "(Convert.ToString(object(o.A)) + \" \" +
				// Convert.ToString(object(o.B))).IndexOf(@0, \"CurrentCultureIgnoreCase\") >= 0".
				// Aggregate throws if no property qualifies.
				string stringFilter = "(" + typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).
					Where(p => p.GetCustomAttribute<BrowsableAttribute>() == null || p.GetCustomAttribute<BrowsableAttribute>().Browsable ).
					Where(p => filter.Fields == null || filter.Fields.Length == 0 || filter.Fields.Contains(p.Name)).
					Select(p => $"Convert.ToString(object(o.{p.Name}))").
					Aggregate((p1, p2) => p1 + " + \" \" + " + p2) + ").IndexOf(@0, \"CurrentCultureIgnoreCase\") >= 0";
				// The search text is bound as parameter @0, so it is passed as a value and is not
				// spliced into the expression text.
				var expression = DynamicExpressionParser.ParseLambda(new[] { Expression.Parameter(typeof(T), "o") }, typeof(bool), stringFilter, filter.SearchString);
				return GetAllObjects().Where((Expression<Func<T, bool>>)expression);
			}
			else
            {
				// Without the cache, filtering is delegated to the DAO, using the filter's string
				// form as a native filter.
				string nativeFilter = filter.ToString();
				return Dao.GetObjects(nativeFilter);
			}
		}

		public virtual T CreateObject(T obj)
		{
			return CreateObject(obj, true);
		}

		protected T CreateObject(T obj, bool addLogEntry)
		{
			if (obj == null)
			{
				throw new ArgumentNullException(nameof(obj));
			}
			
			// The DAO may return a different instance from obj. That returned instance is the one
			// marked, cached and returned. A null result skips all bookkeeping and notification.
			T result = Dao.CreateObject(obj);
			if (result == null)
			{
				return null;
			}

			MarkOld(result);
			UpdateState(result.GetKey(), UpdateStatus.Created);
			
			ClearIndexesCache();
			
			// The list is patched only if it is already loaded. Otherwise the next load reads the
			// new object from the DAO.
			if (CacheEnabled && _allObjectsRead)
			{
				_allObjects.Add(result);
			}			
			
			OnObjectsUpdated();
			
			return result;
		}

		public virtual void UpdateObject(T obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException(nameof(obj));
			}

			T result = Dao.UpdateObject(obj);
			if (result == null)
			{
				return;
			}

			MarkOld(result);
			UpdateState(result.GetKey(), UpdateStatus.Updated);

			// Here the notification fires before the index reset and the cached-list patch,
			// whereas create and delete notify last.
			OnObjectsUpdated();

			ClearIndexesCache();
			
			if (CacheEnabled && _allObjectsRead)
			{
				// The slot is found by the argument's equality, not the result's. If no slot
				// matches, the result is appended.
				int index = _allObjects.IndexOf(obj);
				if (index < 0)
				{
					_allObjects.Add(result);
				}
				else
				{
					_allObjects[index] = result;
				}
			}
		}

		public virtual bool DeleteObject(T obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException(nameof(obj));
			}
			// Vetoes are checked before the edit lock is taken. Any reason throws
			// InformationException.
			CheckIsCanBeDeleted(obj);
			
			try
			{
				// DeleteObjectInternal runs through the operation lock service, with false
				// supplied as the alternative result. A lock conflict is rethrown as
				// InformationException carrying its simple message.
				return SessionGlobalServices.OperationLockService.DoWithObjectEditLock(obj.GetKey(), obj.GetType(),
                    () => DeleteObjectInternal(obj),
                    () => false);
            }
			catch(ObjectIsLockedException ex)
            {
				throw new InformationException(ex.GetSimpleInformationMessage());
            }
		}

		public bool DeleteObjectByKey(TKey key)
        {
			// If the lookup yields null, DeleteObject throws ArgumentNullException.
			T obj = GetObjectByKey(key);
			return DeleteObject(obj);
        }

		public event EventHandler<BeforeDeleteObjectEventArgs<T>> BeforeDeleteObject;

		protected bool DeleteObjectInternal(T obj)
		{
			// The method returns true whenever Dao.DeleteObject returns without throwing, whatever
			// bool it gives.
			Dao.DeleteObject(obj);
			UpdateState(obj.GetKey(), UpdateStatus.Deleted);
			ClearIndexesCache();
			if (CacheEnabled && _allObjectsRead)
			{
				_allObjects.Remove(obj);
			}
			
			OnObjectsUpdated();
			
			return true;
		}


		protected void CheckIsCanBeDeleted(T obj)
		{
			// Only the reason text is used. A null or empty reason means the object may be
			// deleted.
			CanBeDeleted(obj, out string reason);
			if (!string.IsNullOrEmpty(reason))
			{
				throw new InformationException("Object cannot be deleted:\r\n" + reason);
			}
		}

		public bool CanBeDeleted(T obj, out string reason)
		{
			string message1 = string.Empty;

            if (BeforeDeleteObject != null)
            {
                var args = new BeforeDeleteObjectEventArgs<T>(obj);
                BeforeDeleteObject(this, args);
                if (args.Cancel == true)
                {
					message1 = GetObjectCannotBeDeletedMessage(args.Reasons);
                }
            }

			var reasons = new List<string>();
			CanBeDeleted(obj, reasons);
			string message2 = GetObjectCannotBeDeletedMessage(reasons);

			if (!string.IsNullOrEmpty(message1) || !string.IsNullOrEmpty(message2))
			{
				// For example, a handler reason "used" with no other reasons gives message1 "
				// used." and message2 null, so reason becomes "  used.\r\n".
				reason = message1 + "\r\n" + message2;
				return false;
			}
			reason = null;
			return true;
		}

		public bool CanBeDeletedByKey(TKey key, out string reason)
		{
			T obj = GetObjectByKey(key);
			return CanBeDeleted(obj, out reason);
		}

		private static string GetObjectCannotBeDeletedMessage(IList<string> reasons)
        {
			if (reasons.Count > 0)
			{
				// Each reason is indented and trimmed, the reasons are joined with ";\r\n", and a
				// final period is added. For example, ["a ", " b"] gives "  a;\r\n  b.". An empty
				// list gives null.
				return reasons.Select(r => "  " + (r ?? "").Trim()).Aggregate((r1,r2) => r1 + ";\r\n" + r2) + ".";
			}
			return null;

		}

		public virtual void CanBeDeleted(T obj, IList<string> reasons)
		{
			// GetDependentObjects returns an empty list here, so this adds no reason. Overrides of
			// CanBeDeleted can add their own reasons.
			var dependentObjects = GetDependentObjects(obj);
			if (dependentObjects.Any())
			{
				reasons.Add(Resources.ObjectCollectionManager_CanBeDeleted_Object_is_referenced_by + "\r\n      " +
					dependentObjects.Select(o => o.GetType().GetBusinessTypeDisplayName() + " " + (o != null ? o.ToString() : null)).Aggregate((name1, name2) => name1 + ",\r\n      " + name2));
			}
		}

		protected IList<object> GetDependentObjects(BaseObject<TKey> obj)
		{
			return new List<object>();
		}

		public T SaveObject(T obj)
		{
			// A new object returns the DAO's created instance. A changed object is updated, but
			// the argument itself is returned. An unchanged object makes no DAO call.
			if (obj.IsNew())
			{ 
                return CreateObject(obj);
			}
			else if (obj.Changed)
			{
                UpdateObject(obj);
			}
			return obj;
		}

		private void ReadAllObjects()
		{
			try
			{
				// The flag is set only after ToList succeeds. The OnAllObjectsRead hook then runs
				// after logging.
				_allObjects = Dao.GetAllObjects().ToList();
				_allObjectsRead = true;
				GlobalServices.Logger.LogInformation("{Type} objects read", typeof(T).Name);
				OnAllObjectsRead();
			}
			catch
			{
				// Leaving the flag false makes the next GetAllObjects try the load again.
				_allObjectsRead = false;
				throw;
			}
		}
		protected virtual void OnAllObjectsRead()
		{
		}
		
		/// <summary>
		/// This only clears the cache. The actual reload happens on the next GetAllObjects.
		/// </summary>
		public void ReloadCache()
		{
			ClearCache();
		}
		
		[Obsolete]
		public virtual void ClearCache()
		{
            _allObjectsRead = false;
            // The list is set to null, which is safe because every use of _allObjects first checks
            // _allObjectsRead or reloads.
            _allObjects = null;

			ClearIndexesCache();
		}

		/// <summary>
		/// The index is registered here so that each write resets it.
		/// </summary>
		protected ObjectCollectionIndex<T, TKey, U> CreateIndex<U>(Func<T, U> getKey)
		{
			var index = new ObjectCollectionIndex<T, TKey, U>(getKey, this);
			_indexes.Add(index);
			return index;
		}
		protected ObjectCollectionIndexUnique<T, TKey, U> CreateUniqueIndex<U>(Func<T, U> getKey)
		{
			var index = new ObjectCollectionIndexUnique<T, TKey, U>(getKey, this);
			_indexes.Add(index);
			return index;
		}
		protected ObjectCollectionIndex<T, TKey, U> CreateIndex<U>(Func<T, IEnumerable<U>> getKeys)
		{
			var index = new ObjectCollectionIndex<T, TKey, U>(getKeys, this);
			_indexes.Add(index);
			return index;
		}
		/// <summary>
		/// Resets every registered index, then calls the linked-objects hook for subclasses.
		/// </summary>
		protected void ClearIndexesCache()
		{
			foreach (var index in _indexes)
			{
				index.ReloadCache();
			}
			
			ClearLinkedObjectsCache();
		}

		protected virtual void ClearLinkedObjectsCache()
		{
		}

		public abstract T GetReadOnlyObjectByKey(TKey key);

		public virtual T GetObjectByKey(TKey key)
		{
			if(!CacheEnabled)
            {
				return Dao.GetByKey(key);
			}
			if (key != null)
			{
				// Performs a linear scan of the cached list, comparing keys with object.Equals.
				return GetAllObjects().FirstOrDefault(o => Equals(o.GetKey(), key));
			}
			else
			{
				return default(T);
			}
		}

		public virtual IEnumerable<T> GetObjectsByKey(params TKey[] keys)
		{
			if (!CacheEnabled)
			{
				return Dao.GetByKeys(keys);
			}
			if (keys != null)
			{
                // The query is lazy and checks the keys array for each object, so its cost grows
                // with objects times keys.
                return GetAllObjects().Where(o => keys.Contains(o.GetKey()));
			}
			else
			{
				return Array.Empty<T>();
			}
		}

		protected void UpdateState(object key, UpdateStatus status)
		{
			// The first check skips the lock when no handler is subscribed. The second check
			// repeats it under the lock.
			if (_objectsUpdatedEventHandler != null)
			{
				lock (_objectsUpdatedLock)
				{
					if (_objectsUpdatedEventHandler != null)
					{
						_updatedObjects[key] = status;
					}
				}
			}
		}

		protected void OnObjectsUpdated()
		{
			Dictionary<object, UpdateStatus> updatedObjects;
			lock (_objectsUpdatedLock)
			{
				if (_updatedObjects.Count == 0)
				{
					return;
				}
				// The batch is copied and cleared under the lock, so handlers run outside it.
				// Changes made while handlers run go into the next batch.
				updatedObjects = new Dictionary<object, UpdateStatus>(_updatedObjects);
				_updatedObjects.Clear();
			}
			if (updatedObjects.Count > 0)
			{
				var args = new ObjectsUpdatedEventArgs(updatedObjects);
				FireObjectsUpdatedEvent(args);
			}
		}
		private void FireObjectsUpdatedEvent(ObjectsUpdatedEventArgs args)
		{
			ObjectsUpdatedEventHandler updateHandler = _objectsUpdatedEventHandler;
			if (updateHandler == null)
			{
				return;
			}
			
			// Each handler is invoked separately, so a failure is logged and the remaining
			// handlers still run.
			foreach (ObjectsUpdatedEventHandler h in updateHandler.GetInvocationList().Cast<ObjectsUpdatedEventHandler>())
			{
				try
				{
					h(this, args);
				}
				catch (Exception ex)
				{
					GlobalServices.Logger.LogError(ex, "Object updated handler failure");
					updateHandler -= h;
				}
			}
		}
	}
}
