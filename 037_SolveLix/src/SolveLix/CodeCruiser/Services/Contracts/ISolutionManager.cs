/*
 * Declares solution file handling: create a new solution around a default database connection,
 * load one from a path, or save one in a chosen serialization format.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Services.Contracts
{
    /// <summary>
    /// Creates, loads and saves solution files.
    /// </summary>
    public interface ISolutionManager
    {
        ISolution CreateNewSolution(string name, IDatabaseConnectionSettings defaultConnection);

        ISolution Load(string solutionPath, SerializationType type);

        void Save(ISolution solution, string solutionPath, SerializationType type, string migrationPath);
    }
}
