/*
 * Base class for export modules keyed by Key and Name. Configure binds TOptions from configuration
 * and falls back to defaults. It returns false at once when the module is disabled; otherwise it
 * hands off to the derived overload, which registers services. Initialize later supplies the
 * service provider; Resolver stays null until it is called. Settings loading, saving and Export
 * are left to subclasses.
 */
using SolveLix.Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using System;
using System.Threading;
using SolveLix.Common.Cryptography;
using SolveLix.Common.Progress;

namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public abstract class BaseExportModule<TOptions> : IExportModule where TOptions : ExportModuleOptions, new()
    {
        protected const string SettingFileName = "settings.json";

        protected BaseExportModule(string key, string name)
        {
            Key = key;
            Name = name;
        }

        public string Key { get; }
        public string Name { get; }

        protected IServiceProvider Resolver { get; private set; }

        protected TOptions Options { get; private set; } = new();

        public bool Configure(string settingsDirectory, IServiceCollection services, bool isConsoleRun, IConfiguration configuration)
        {
            // A null configuration, or a bind that yields null, gives a fresh TOptions. Because
            // Enabled defaults to true, a missing section leaves the module enabled.
            Options = configuration?.Get<TOptions>() ?? new TOptions();

            if (!Options.Enabled)
            {
                return false;
            }

            // Reached only for enabled modules, so derived classes never register services for a
            // disabled module.
            return Configure(settingsDirectory, services, isConsoleRun);
        }

        protected abstract bool Configure(string settingsDirectory, IServiceCollection services, bool isConsoleRun);

        /// <summary>
        /// Prefixes the settings file name with the CRC32 text of the solution path, giving
        /// "&lt;crc&gt;.settings.json" per solution.
        /// </summary>
        protected static string GetSolutionSettingFileName(Solution solution) =>
            $"{solution.SolutionPath.ToCrc32String()}.{SettingFileName}";

        public abstract void LoadSettings(ISolution solution);
        public abstract void SaveSettings(ISolution solution);

        public abstract IExportModuleSettings Settings { get; }

        public void Initialize(IServiceProvider resolver)
        {
            Resolver = resolver;
        }

        public virtual bool CheckPreRequirements(ISolution solution, out string message)
        {
            message = null;
            return true;
        }

        public abstract IExportResult Export(ISolution solution, SolutionExportSettings settings, ITrace trace, IProgress progress, CancellationToken cancellationToken);
    }
}
