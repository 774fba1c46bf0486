/*
 * Groups the objects of a collection manager under derived keys, so that one key can map to many
 * objects. An object can have one key through getKey, or several keys through getKeys. Nothing is
 * stored between calls. Every lookup rebuilds the dictionary from _collManager.GetAllObjects(), so
 * results always follow the manager's current contents, and each lookup costs a full scan. Null
 * keys are never indexed, and looking up a null key or a missing key returns an empty array.
 */
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using System;
using System.Collections.Generic;

namespace BusinessFramework.Client.Common.DomainModel
{
    public class ObjectCollectionIndex<T, TObjKey, TKey> : ICacheContainer where T : BaseObject<TObjKey>
    {
		/// <summary>
		/// Only one of _getKey and _getKeys is set, depending on which constructor ran. CreateIndex
		/// tries _getKey first.
		/// </summary>
		private readonly Func<T, TKey> _getKey;
		private readonly Func<T, IEnumerable<TKey>> _getKeys;
		private readonly IObjectCollectionManager<T, TObjKey> _collManager;

		private readonly object _syncRoot = new object();

        public ObjectCollectionIndex(Func<T, TKey> getKey, IObjectCollectionManager<T, TObjKey> collManager)
        {
			_getKey = getKey ?? throw new ArgumentNullException(nameof(getKey));
			_collManager = collManager ?? throw new ArgumentNullException(nameof(collManager));
        }

		public ObjectCollectionIndex(Func<T, IEnumerable<TKey>> getKeys, IObjectCollectionManager<T, TObjKey> collManager)
        {
			_getKeys = getKeys ?? throw new ArgumentNullException(nameof(getKeys));
			_collManager = collManager ?? throw new ArgumentNullException(nameof(collManager));
		}

		/// <summary>
		/// Each read runs a full CreateIndex pass, so two reads in one method scan the collection
		/// twice.
		/// </summary>
		private Dictionary<TKey, List<T>> Index
		{
			get 
			{ 
                return CreateIndex(); 
            }
		}

		/// <summary>
		/// Builds an index and discards it. Because Index is always rebuilt, this keeps no state to
		/// refresh.
		/// </summary>
		public void ReloadCache()
		{
			CreateIndex();
		}

		[Obsolete]
		public void ClearCache()
		{
		}

		public IList<T> this[TKey key] 
        {
			get
			{
				return GetObjectsByKey(key);
			}
		}

		public bool ContainsKey(TKey key)
		{
			// The null check must come first, because Dictionary throws ArgumentNullException on a
			// null key.
			return key != null && Index.ContainsKey(key);
		}

		private Dictionary<TKey, List<T>> CreateIndex()
		{
			var dict = new Dictionary<TKey, List<T>>();

			if (_getKey != null)
			{
				foreach (T obj in _collManager.GetAllObjects())
				{
					TKey key = _getKey(obj);
					// For example, if getKey gives "A" for x, null for y and "A" for z, the result
					// is {A: [x, z]} and y is absent.
					if (key != null)
					{
						if (!dict.TryGetValue(key, out List<T> objects))
						{
							objects = new List<T>();

							dict.Add(key, objects);
						}

						objects.Add(obj);
					}
				}
			}
			else if (_getKeys != null)
			{
				foreach (T obj in _collManager.GetAllObjects())
				{
					IEnumerable<TKey> keys = _getKeys(obj);
					if (keys != null)
					{
						// An object whose keys are [1, 2, 1] is added to the list for key 1 twice.
						foreach (TKey key in keys)
						{
							if (key != null)
							{
								if (!dict.TryGetValue(key, out List<T> objects))
								{
									objects = new List<T>();

									dict.Add(key, objects);
								}

								objects.Add(obj);
							}
						}
					}
				}
			}

			return dict;
		}

		private IList<T> GetObjectsByKey(TKey key)
		{
            if (key == null)
            {
				// Returns a fixed-size empty array rather than null. Callers can enumerate it, but
				// calling Add on it throws.
				return Array.Empty<T>();
            }

			if (Index.TryGetValue(key, out List<T> objects))
			{
                // This list comes from a freshly built dictionary, so changing it has no effect on
                // later lookups.
                return objects;
            }

			return Array.Empty<T>();
        }
    }
}
