using SolveLix.Database.Contracts;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.Contracts.Database;

/// <summary>
/// Picks the <see cref="IDatabaseWindowsManager"/> of a platform.
/// </summary>
[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IDatabaseWindowsSwitcher : IDatabaseSwitcher<IDatabaseWindowsManager>
{
}
