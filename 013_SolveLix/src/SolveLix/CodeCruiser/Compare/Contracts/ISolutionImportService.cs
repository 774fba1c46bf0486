/*
 * Contract, marked for singleton resolution, that creates an import manager from a solution and a
 * set of database connection settings.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Compare.Contracts;
using SolveLix.Database;
using SolveLix.Database.Contracts.Objects;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Compare.Contracts;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface ISolutionImportService
{
  IImportManager CreateManager(ISolution solution, IDatabaseConnectionSettings databaseConnectionSettings);
}
