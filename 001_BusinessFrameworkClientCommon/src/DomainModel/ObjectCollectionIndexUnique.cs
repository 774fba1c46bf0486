/*
 * Maps each object of a collection manager to exactly one derived key. It requires every non-null
 * key to be unique. Like the non-unique index, it keeps no stored state: every lookup rebuilds the
 * dictionary from _collManager.GetAllObjects(). If any two objects share a key, every lookup
 * throws InvalidOperationException. Null keys, and keys that are not found, give default(T), which
 * is null because T is a BaseObject class.
 */
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using System;
using System.Collections.Generic;

namespace BusinessFramework.Client.Common.DomainModel
{
    public class ObjectCollectionIndexUnique<T, TKey, U> : ICacheContainer where T : BaseObject<TKey>
	{
		private readonly Func<T, U> _getKey;
		private readonly IObjectCollectionManager<T, TKey> _collManager;

		private readonly object _syncRoot = new object();

		public ObjectCollectionIndexUnique(Func<T, U> getKey, IObjectCollectionManager<T, TKey> collManager)
		{
			_getKey = getKey ?? throw new ArgumentNullException(nameof(getKey));
			_collManager = collManager ?? throw new ArgumentNullException(nameof(collManager));
		}

		private Dictionary<U, T> Index
		{
            get
            {
				return CreateIndex();
            }
		}

		/// <summary>
		/// There is nothing to reset, because the dictionary is rebuilt on each access.
		/// </summary>
		[Obsolete]
		public void ReloadCache()
		{
			ClearCache();
		}

		[Obsolete]
		public void ClearCache()
		{
		}


		public T this[U key]
		{
			get
			{
				return GetObjectByKey(key);
			}
		}

		private T GetObjectByKey(U key)
		{
			if (key == null)
			{
				return default(T);
			}

			if (!Index.TryGetValue(key, out T obj))
			{
				return default(T);
			}

			return obj;
		}

		private Dictionary<U, T> CreateIndex()
		{
			var dict = new Dictionary<U, T>();

			if (_getKey == null)
			{
				return null;
			}

			foreach (T obj in _collManager.GetAllObjects())
			{
				U key = _getKey(obj);
				if (key != null)
				{
					// For example, two objects with code "X" make every lookup fail, naming the
					// type T and the key "X".
					if (dict.ContainsKey(key))
					{
						throw new InvalidOperationException(string.Format("Unique index for collection of {0} already cntains the specified key {1}", typeof(T).Name, key));
					}

					dict.Add(key, obj);
				}
			}

			return dict;
		}

		/// <summary>
		/// This is an iterator, so the index is built only when enumeration starts, and then only
		/// once for all keys. Null and unknown keys are skipped, so the result can be shorter than
		/// keys. A repeated key yields its object twice.
		/// </summary>
		public IEnumerable<T> GetObjectsByKey(params U[] keys)
		{
			if (keys == null || keys.Length == 0)
			{
				yield break;
			}

			Dictionary<U, T> index = Index;
			foreach (U key in keys)
			{
				if (key != null && index.TryGetValue(key, out T obj))
				{
					yield return obj;
				}
			}
		}
	}
}
