/*
 * Memoizing cache safe to use from many threads: every member locks the dictionary, and GetValue
 * runs the factory only on a miss, so concurrent callers for one key get the same stored value.
 * The factory runs inside the lock and blocks other calls while it works.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Utils
{
    /// <summary>
    /// Computes a value once per key through the factory and keeps it until Clear.
    /// </summary>
    public sealed class ObjectCache<TKey, TValue> : IEnumerable<TValue>
    {
        private readonly Func<TKey, TValue> _factory;
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();

        public ObjectCache(Func<TKey, TValue> factory)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public int Count
        {
            get { lock (_values) return _values.Count; }
        }

        public TValue GetValue(TKey key)
        {
            lock (_values)
            {
                if (!_values.TryGetValue(key, out var value))
                {
                    // If the factory throws, nothing is stored and the next call for that key runs
                    // it again.
                    value = _factory(key);
                    _values.Add(key, value);
                }
                return value;
            }
        }

        public void Clear()
        {
            lock (_values) _values.Clear();
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            // Returns a snapshot copied under the lock, so later adds or Clear leave a running
            // enumeration unaffected.
            lock (_values) return new List<TValue>(_values.Values).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
