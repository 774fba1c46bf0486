using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution;

/// <summary>
/// Export (and current-load) destinations recorded in the workspace file. Keeps YAML
/// <see cref="SolutionExportSettings"/> round-trip focused on the solution model.
/// </summary>
public sealed class WorkspaceExportSettings
{
    /// <summary>File name under the YAML solution root, e.g. ".project/workspaceExportSettings.json".</summary>
    public const string FileName = "workspaceExportSettings.json";

    /// <summary>
    /// Camel-case property names and enums as strings. The same options are used for writing and
    /// for the first read attempt, so a written file reads back in one step.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() }
    };

    public static string GetFilePath(string yamlSolutionRoot)
    {
        // Example: root "C:\sol" gives "C:\sol\.project\workspaceExportSettings.json".
        return Path.Combine(yamlSolutionRoot, ".project", FileName);
    }

    public static void Serialize(string yamlSolutionRoot, WorkspaceExportSettings settings)
    {
        var path = GetFilePath(yamlSolutionRoot);
        // Creates the ".project" folder when it is missing. The path always has a directory part
        // here, so GetDirectoryName does not return null.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(settings, JsonOptions));
    }

    /// <summary>
    /// Reads the workspace file when present. Missing file returns null. Parse errors fall back to
    /// deserialization with default options (e.g. legacy fields).
    /// </summary>
    public static WorkspaceExportSettings? TryDeserialize(string yamlSolutionRoot)
    {
        var path = GetFilePath(yamlSolutionRoot);
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return null;

        var text = File.ReadAllText(path);
        try
        {
            return JsonSerializer.Deserialize<WorkspaceExportSettings>(text, JsonOptions);
        }
        catch
        {
            // The second attempt uses default options: exact property names and numeric enums. If
            // this attempt also fails, its exception reaches the caller.
            return JsonSerializer.Deserialize<WorkspaceExportSettings>(text);
        }
    }

    /// <summary>Builds workspace export fields from solution export settings.</summary>
    public static WorkspaceExportSettings FromSolutionExport(SolutionExportSettings settings)
    {
        var roots = settings.GetCustomCodeRoots().ToList();
        // The first root is also stored as CustomCodePath. With no roots, both fields stay null
        // rather than holding an empty list.
        var first = roots.Count > 0 ? roots[0] : null;
        return new WorkspaceExportSettings
        {
            ImportCustomCode = settings.ImportCustomCode,
            CustomCodePath = first,
            CustomCodePaths = roots.Count > 0
                ? new List<string>(roots)
                : null
        };
    }

    public bool? ImportCustomCode { get; set; }
    public string? CustomCodePath { get; set; }

    /// <summary>Optional. When present, user custom code export targets (overrides CustomCodePath for export order).</summary>
    public List<string>? CustomCodePaths { get; set; }
}
