using System.Diagnostics;
using SolveLix.CodeCruiser.Export.Data.Services;

namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// Runs the export template's EF "add migration" script against an exported solution.
/// </summary>
public static class ExportEfMigrationRunner
{
    private const string ScriptRelativePath = @"Sources\.msbuild\shared\scripts\ef\add-migration.ps1";

    /// <summary>
    /// The script of the current template (configured pack or the one beside the application) is
    /// used, else the copy inside the export. A missing script or a failing run throws.
    /// </summary>
    public static void RunAddMigrationFromExportRoot(string exportRoot, string solutionName, string namespacePrefix, bool showExecution = false, bool includeDesigner = true)
    {
        var templateContentPath = ExportTemplateRootResolver.TryResolveDefaultTemplateContentPath(AppContext.BaseDirectory);
        var script = templateContentPath == null ? null : Path.Combine(templateContentPath, ScriptRelativePath);
        if (script == null || !File.Exists(script))
        {
            script = Path.Combine(exportRoot, ScriptRelativePath);
        }

        if (!File.Exists(script))
        {
            throw new FileNotFoundException("EF add-migration script not found", script);
        }

        var arguments = $"-NoProfile -ExecutionPolicy Bypass -File \"{script}\" -ExportRoot \"{exportRoot}\" -SlnName \"{solutionName}\" -AppName \"{namespacePrefix}\""
                        + (includeDesigner ? " -IncludeDesigner" : string.Empty);
        using var process = Process.Start(new ProcessStartInfo("powershell", arguments)
        {
            WorkingDirectory = exportRoot,
            UseShellExecute = false,
            CreateNoWindow = !showExecution
        });
        process!.WaitForExit();
        if (process.ExitCode != 0)
        {
            throw new InvalidOperationException($"EF add-migration script exited with code {process.ExitCode}");
        }
    }
}
