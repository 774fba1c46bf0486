/*
 * Per-platform singleton contract. It produces script text from a schema and connection settings,
 * and rewrites a script template using connection settings.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDatabaseScriptManager : IDatabaseItem
    {
        string Generate(IDatabaseSchema databaseSchema, IDatabaseConnectionSettings databaseConnectionSettings);

        string Transform(string scriptTemplate, IDatabaseConnectionSettings databaseConnectionSettings);
    }
}
