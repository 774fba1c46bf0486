/*
 * Base switcher holding one item per database platform, keyed by each item's own Platform. The
 * constructor picks Default: the item for the requested default platform if there is one,
 * otherwise the first item the dictionary yields. DefaultPlatform is then read back from that
 * chosen item.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts
{
    public abstract class DatabaseSwitcher<T> : IDatabaseSwitcher<T>
        where T : class, IDatabaseItem
    {
        private readonly Dictionary<DatabasePlatform, T> _values;

        public DatabaseSwitcher(IDatabasePlatformSwitcher switcher, IEnumerable<T> values)
            : this(switcher.DefaultPlatform, values)
        {
        }

        public DatabaseSwitcher(DatabasePlatform defaultPlatform, IEnumerable<T> values)
        {
            // ToDictionary throws on a duplicate key, so two items with the same platform Name
            // make construction fail.
            _values = values.ToDictionary(m => m.Platform);
            _values.TryGetValue(defaultPlatform, out T? defaultValue);

            // If values is empty, FirstOrDefault yields null, so Default is null and
            // DefaultPlatform would then throw.
            Default = defaultValue ?? _values.Values.FirstOrDefault()!;
        }

        protected Dictionary<DatabasePlatform, T> Values => _values;

        public DatabasePlatform DefaultPlatform => Default.Platform;
        public T Default { get; private set; }
        public IEnumerable<DatabasePlatform> AvaliablePlatforms => _values.Keys;

        public T Get(DatabasePlatform platform)
        {
            // The indexer throws KeyNotFoundException for a platform that has no item.
            return _values[platform];
        }

        public IEnumerable<T> GetAll()
        {
            return Values.Values;
        }
    }
}
