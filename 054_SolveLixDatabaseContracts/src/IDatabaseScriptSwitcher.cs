/*
 * Switcher over per-platform script managers that also offers Generate directly, taking a schema
 * and connection settings.
 */
using SolveLix.Database.Contracts.Objects;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDatabaseScriptSwitcher : IDatabaseSwitcher<IDatabaseScriptManager>
    {
        string Generate(IDatabaseSchema databaseSchema, IDatabaseConnectionSettings databaseConnectionSettings);
    }
}
