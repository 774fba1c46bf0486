using System.IO;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.ViewModels.Export
{
    /// <summary>
    /// Applies what the solution fixes to the export settings before they are saved.
    /// </summary>
    public static class SolutionExportSettingsExtensions
    {
        /// <summary>
        /// A YAML project always exports into "src" and keeps its origin code in ".origin" under
        /// the solution folder; other projects keep the paths chosen in the dialog.
        /// </summary>
        public static void ApplyChanges(this SolutionExportSettings settings, Solution solution)
        {
            if (solution.SerializationType != SerializationType.YamlProject || string.IsNullOrEmpty(solution.SolutionPath))
            {
                return;
            }

            settings.ExportPath = Path.Combine(solution.SolutionPath, "src");
            settings.OriginPath = Path.Combine(solution.SolutionPath, ".origin");
        }

        /// <summary>
        /// As <see cref="ApplyChanges"/>, but the remote build keeps the export path of the dialog.
        /// </summary>
        public static void ApplyRemoteChanges(this SolutionExportSettings settings, Solution solution, string exportPath)
        {
            settings.ApplyChanges(solution);
            settings.ExportPath = exportPath;
        }
    }
}
