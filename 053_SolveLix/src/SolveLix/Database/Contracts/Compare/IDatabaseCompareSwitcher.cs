/*
 * Singleton switcher over compare managers, selected by database platform.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Compare;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts.Compare;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IDatabaseCompareSwitcher
    : IDatabaseSwitcher<IDatabaseCompareManager>
{
    /// <summary>
    /// Returns the manager for the given platform, already bound to pair type TPair.
    /// </summary>
    IDatabaseCompareManager<TPair> GetManager<TPair>(DatabasePlatform platform)
        where TPair : ComparedObject<IDatabaseObject, TPair>;
}
