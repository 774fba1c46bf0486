using System.Collections.Concurrent;

namespace SolveLix.Data.Contracts.Utils
{
    /// <summary>
    /// Thread-safe cache that computes each value once per key with the factory given at
    /// construction.
    /// </summary>
    public sealed class ObjectCache<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, TValue> _values = new ConcurrentDictionary<TKey, TValue>();
        private readonly Func<TKey, TValue> _factory;

        public ObjectCache(Func<TKey, TValue> factory)
        {
            _factory = factory;
        }

        public TValue GetValue(TKey key) => _values.GetOrAdd(key, _factory);
    }
}
