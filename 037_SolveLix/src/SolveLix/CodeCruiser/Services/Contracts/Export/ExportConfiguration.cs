/*
 * Holds what one export run needs: the target and SQL platforms, the initialization context,
 * options, export and solution settings, a cancellation token and a list of messages to surface.
 * The constructor inspects the export folder once to decide whether the run starts from an empty
 * target. Callers assign Token after construction and call CheckCancellation between steps.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public sealed class ExportConfiguration
    {
        public ExportConfiguration(IPlatform platform, ISqlPlatform sqlPlatform, IInitializationExportContext context, IExportOptions options,
            SolutionExportSettings solutionExportSettings, SolutionSettings solutionSettings = null)
        {
            // A null solutionSettings becomes a default instance, so SolutionSettings is never
            // null after construction.
            SolutionSettings = solutionSettings ?? new SolutionSettings();
            Platform = platform;
            SQLPlatform = sqlPlatform;
            SolutionExportSettings = solutionExportSettings;

            // New means the folder is missing or holds no file in any subdirectory; a folder with
            // only empty subfolders still counts as new. Evaluated here once, so files written
            // later in the run do not change it.
            IsNewExport = !Directory.Exists(SolutionExportSettings.ExportPath) || !Directory.EnumerateFiles(SolutionExportSettings.ExportPath, "*", SearchOption.AllDirectories).Any();

            Context = context;
            Options = options;

            ImportantMessages = new List<string>();
        }

        public SolutionSettings SolutionSettings { get; private set; }

        public IPlatform Platform { get; }

        public ISqlPlatform SQLPlatform { get; }

        public SolutionExportSettings SolutionExportSettings { get; }

        public List<string> ImportantMessages { get; private set; }

        public IInitializationExportContext Context { get; private set; }

        public IExportOptions Options { get; }

        public bool IsNewExport { get; private set; }

        /// <summary>
        /// Stays CancellationToken.None until assigned, and in that case CheckCancellation never
        /// throws.
        /// </summary>
        public CancellationToken Token { get; set; }

        /// <summary>
        /// Only composes a path, without creating it: system temp, then CC, then CC_ plus the
        /// solution name, then a PathHelper timestamp, e.g. &lt;temp&gt;/CC/CC_Shop/&lt;stamp&gt;.
        /// Context.Solution must be set.
        /// </summary>
        public string GetTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "CC", $"CC_{Context.Solution.Name}", PathHelper.GetTimeStamp());
        }

        public void CheckCancellation()
        {
            Token.ThrowIfCancellationRequested();
        }
    }
}
