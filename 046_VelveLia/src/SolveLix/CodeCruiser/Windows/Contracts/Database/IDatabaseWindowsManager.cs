using SolveLix.Database.Contracts.Objects;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.Contracts.Database;

/// <summary>
/// The windows part of one database platform; one is registered per platform.
/// </summary>
[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IDatabaseWindowsManager : IDatabaseItem
{
}
