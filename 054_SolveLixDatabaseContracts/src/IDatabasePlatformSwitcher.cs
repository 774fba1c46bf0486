using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    /// <summary>
    /// Picks the platform manager for a database platform.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDatabasePlatformSwitcher : IDatabaseSwitcher<IDatabasePlatformManager>
    {
    }
}
