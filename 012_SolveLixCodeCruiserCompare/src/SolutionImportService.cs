/*
 * Builds an import manager for a solution. It picks the connection settings, gets the platform
 * manager and compare manager for those settings' platform, creates load and initialization
 * managers from the platform manager, and passes them all to the import manager factory. The only
 * state held is the two switchers and the factory given at construction, so one instance can serve
 * many calls.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Compare
{
    internal sealed class SolutionImportService : ISolutionImportService
    {
        public SolutionImportService(
            IDatabasePlatformSwitcher databasePlatformSwitcher,
            IDatabaseCompareSwitcher databaseCompareSwitcher,
            IImportManagerFactory factory)
        {
            DatabasePlatformSwitcher = databasePlatformSwitcher;
            DatabaseCompareSwitcher = databaseCompareSwitcher;
            Factory = factory;
        }

        private IDatabasePlatformSwitcher DatabasePlatformSwitcher { get; }

        private IDatabaseCompareSwitcher DatabaseCompareSwitcher { get; }

        private IImportManagerFactory Factory { get; }

        public IImportManager CreateManager(ISolution solution, IDatabaseConnectionSettings databaseConnectionSettings)
        {
            // A null argument falls back to the solution module's default connection settings, and
            // every later step uses whichever settings were chosen.
            if (databaseConnectionSettings is null)
            {
                databaseConnectionSettings = solution.Module.DefaultConnection.Settings;
            }

            var platformManager = DatabasePlatformSwitcher.Get(databaseConnectionSettings.Platform);
            // The initialization and load managers are created on each call, bound to these
            // settings.
            var systemInitializationManager = platformManager.CreateSystemInitializationManager(databaseConnectionSettings);
            var loadManager = platformManager.CreateLoadManager(databaseConnectionSettings);
            // The compare manager comes from the same platform and is typed to ImportPair nodes.
            var compareManager = DatabaseCompareSwitcher.GetManager<ImportPair>(databaseConnectionSettings.Platform);

            return Factory.Create(solution, platformManager, systemInitializationManager, loadManager, compareManager, databaseConnectionSettings);
        }
    }
}
