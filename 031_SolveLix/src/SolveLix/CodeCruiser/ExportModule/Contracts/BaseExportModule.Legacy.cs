/*
 * Base for export modules that keeps the key and name given at construction and leaves
 * initialization, settings loading and saving, and the export itself to subclasses. The
 * prerequisite check passes by default, and a helper names a per-solution settings file.
 */
using System;
using System.Threading;

using SolveLix.DI.Contracts;
using SolveLix.Common.Cryptography;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public abstract class BaseExportModule : IExportModule
    {
        protected const string SettingFileName = "settings.json";

        public Guid Key { get; }

        public string Name { get; }

        protected BaseExportModule(Guid guid, string name)
        {
            this.Key = guid;
            this.Name = name;
        }

        public abstract void Initialize(string settingsDirectory, Func<IClientContainerRegistrator> containerFactory);

        public abstract IExportModuleSettings Settings { get; }

        public abstract void LoadSettings(ISolution solution);

        public abstract void SaveSettings(ISolution solution);

        /// <summary>
        /// Subclasses override this to block an export; the default always passes and reports a
        /// null message.
        /// </summary>
        public virtual bool CheckPreRequirements(ISolution solution, out string message)
        {
            message = null;
            return true;
        }

        public abstract IExportResult Export(ISolution solution, SolutionExportSettings settings, ITrace trace, IProgress progress, CancellationToken cancellationToken);

        protected static string GetSolutionSettingFileName(Solution solution)
        {
            // The name comes from the ToCrc32String value of the solution's full path, so the same
            // path always maps to the same settings file.
            return solution.FileFullName.ToCrc32String() + ".settings.json";
        }
    }
}
