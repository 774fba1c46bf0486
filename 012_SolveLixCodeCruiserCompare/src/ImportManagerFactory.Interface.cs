/*
 * Contract for building an ImportManager from a solution and the platform managers, compare
 * manager and connection settings that the caller has already chosen for one connection.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    public interface IImportManagerFactory
    {
        /// <summary>
        /// Every argument is passed in ready-made; the implementation adds the remaining services
        /// itself.
        /// </summary>
        ImportManager Create(ISolution solution, IDatabasePlatformManager platformManager,
            IDatabaseSystemInitializationManager systemInitializationManager, IDatabaseLoadManager loadManager,
            IDatabaseCompareManager<ImportPair> compareManager, IDatabaseConnectionSettings connectionSettings);
    }
}
