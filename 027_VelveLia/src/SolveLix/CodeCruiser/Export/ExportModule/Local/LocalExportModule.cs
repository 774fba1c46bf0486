/*
 * Implements the "Local" export module, which MEF publishes as an IExportModule. The host calls
 * Configure first: it stores the settings directory and registers services. LoadSettings creates a
 * fresh settings object, and Export runs the standard export service inside a DI scope. When a
 * remote template pack is active, Export acquires a template session from the provisioner around
 * the export call, and the pre-requirement check passes without running the base check. Otherwise
 * any configured template root is cleared before exporting.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.ExportModule.Local.Properties;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Export.ExportModule.Local.Services;
using SolveLix.CodeCruiser.Export.Data.Services;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local
{
    /// <summary>
    /// The base class supplies the Options and Resolver used below. The MEF attribute lets the host
    /// discover this module by its contract type.
    /// </summary>
    [Export(typeof(IExportModule))]
    internal sealed class LocalExportModule : BaseExportModule<LocalExportModuleOptions>
    {
        private LocalExportModuleSettings _moduleSettings;
        private string _settingsDirectory;

        /// <summary>
        /// Passes the fixed identifier "Local" and the localized display name to the base.
        /// </summary>
        public LocalExportModule() : base("Local", Resources.ModuleName)
        {}

        protected override bool Configure(string settingsDirectory, IServiceCollection services, bool isConsoleRun)
        {
            _settingsDirectory = settingsDirectory;

            // Dependency Injection //
            DependencyInjectionConfig.Configure(services, isConsoleRun, Options);
            // Returning true reports successful configuration to the base class.
            return true;
        }

        public override void LoadSettings(ISolution solution)
        {
            // Nothing is read from the solution. Each load replaces the previous object with a new
            // one whose members all throw NotSupportedException.
            _moduleSettings = new LocalExportModuleSettings();
        }

        public override void SaveSettings(ISolution solution)
        {}

        public override IExportModuleSettings Settings
        {
            get { return _moduleSettings; }
        }

        /// <summary>
        /// Returns null when the directory is unset. An existing directory goes through
        /// PathHelper.CreateDirectory and its return value is used, while a missing one is returned
        /// unchanged.
        /// </summary>
        private string SettingsDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(_settingsDirectory))
                    return null;

                if (System.IO.Directory.Exists(_settingsDirectory))
                {
                    return Common.PathHelper.CreateDirectory(_settingsDirectory);
                }
                else
                    return _settingsDirectory;
            }
        }

        public override bool CheckPreRequirements(ISolution solution, out string message)
        {
            // With an active remote pack, the base check does not run: message is null and the
            // check passes.
            if (Options.RemoteTemplatePack.IsActive)
            {
                message = null;
                return true;
            }

            return base.CheckPreRequirements(solution, out message);
        }

        public override IExportResult Export(ISolution solution, SolutionExportSettings settings, ITrace trace, SolveLix.Common.Progress.IProgress progress, CancellationToken cancellationToken)
        {
            using (var scope = Resolver.CreateScope())
            {
                if (!Options.RemoteTemplatePack.IsActive)
                {
                    // Clears a configured template root before a plain local export.
                    ExportTemplateRootResolver.ClearConfiguredTemplateRoot();
                }

                // A null resource in a using statement is allowed and simply skips disposal. The
                // non-remote path therefore needs no separate branch.
                using (var templateSession = Options.RemoteTemplatePack.IsActive
                    ? scope.ServiceProvider.GetRequiredService<ILocalExportTemplateProvisioner>().Acquire(Options.RemoteTemplatePack, trace, cancellationToken)
                    : null)
                {
                    // Export runs inside the session so the template root stays set until after it
                    // returns, then the session restores it and cleans up. A failed or cancelled
                    // export gives no result, as the remote module's does.
                    var exportService = scope.ServiceProvider.GetRequiredService<IStandardExportService>();
                    // The cast assumes the concrete Data.Solution type. Any other ISolution
                    // implementation throws InvalidCastException here.
                    var result = exportService.Export(Options, trace, progress, (CodeCruiser.Data.Solution)solution, settings, cancellationToken);
                    return result.Success ? new LocalExportResult() : null;
                }
            }
        }
    }
}
