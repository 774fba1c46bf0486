using System.IO;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Database.Contracts
{
    /// <summary>
    /// Supplies a platform's origin project (the start of a new project) and its system
    /// initialization script.
    /// </summary>
    public interface IOriginDatabaseManager : IDatabaseItem
    {
        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        Stream GetOriginSolutionStream();

        string GetInitializationScript();
    }
}
