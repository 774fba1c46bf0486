/*
 * Contract every export module meets. Configure reports whether the module takes part and
 * registers its services. Initialize supplies the service provider. LoadSettings and SaveSettings
 * handle per-solution settings. CheckPreRequirements reports a blocking message through its out
 * parameter. Export produces an IExportResult under trace, progress and cancellation.
 */
using SolveLix.Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using System;
using System.Threading;
using SolveLix.Common.Progress;

namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public interface IExportModule
    {
        string Key { get; }
        string Name { get; }

        /// <summary>
        /// In BaseExportModule, false means the bound options had Enabled set to false, and no
        /// services were registered.
        /// </summary>
        bool Configure(string settingsDirectory, IServiceCollection services, bool isConsoleRun, IConfiguration configuration);

        void LoadSettings(ISolution solution);

        void SaveSettings(ISolution solution);

        IExportModuleSettings Settings { get; }

        bool CheckPreRequirements(ISolution solution, out string message);

        IExportResult Export(ISolution solution, Data.Contracts.Solution.SolutionExportSettings settings, ITrace trace, IProgress progress, CancellationToken cancellationToken);

        void Initialize(IServiceProvider resolver);
    }
}
