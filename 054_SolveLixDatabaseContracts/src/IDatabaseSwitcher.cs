/*
 * Read-only contract for picking one item per database platform, with a default item. T is
 * covariant, so for example a switcher of script managers can be used where a switcher of
 * IDatabaseItem is expected.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts.Objects;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDatabaseSwitcher<out T>
        where T : IDatabaseItem
    {
        DatabasePlatform DefaultPlatform { get; }
        T Default { get; }
        IEnumerable<DatabasePlatform> AvaliablePlatforms { get; }

        T Get(DatabasePlatform platform);
        IEnumerable<T> GetAll();
    }
}
