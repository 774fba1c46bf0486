using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution;

/// <summary>
/// What an export of the solution produces and where: the chosen clients, the export and origin
/// folders, custom code roots and test data. Kept per user in a JSON file.
/// </summary>
public sealed class SolutionExportSettings
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() }
    };

    public string ExportPath { get; set; }

    [JsonInclude, JsonPropertyName("originPath")]
    private string _originPath;

    /// <summary>
    /// Folder that keeps the untouched output of the previous export, to tell custom changes from
    /// generated code; unless another is set, ".origin" in the export folder (the file keeps only
    /// one that was set).
    /// </summary>
    [JsonIgnore]
    public string OriginPath
    {
        get => _originPath ?? (string.IsNullOrEmpty(ExportPath) ? null : Path.Combine(ExportPath, ".origin"));
        set => _originPath = value;
    }

    public bool ExportWindowsClient { get; set; }

    public bool ExportWebAngularClient { get; set; }

    public bool ExportWindowsHybridClient { get; set; }

    public bool ExportLinuxHybridClient { get; set; }

    public bool ExportAndroidHybridClient { get; set; }

    /// <summary>
    /// The mobile app is the Android hybrid client.
    /// </summary>
    [JsonIgnore]
    public bool ExportMobileApp
    {
        get => ExportAndroidHybridClient;
        set => ExportAndroidHybridClient = value;
    }

    public bool ExportAzureModules { get; set; }

    public bool ExportCRUDTests { get; set; }

    public bool UseCdnForJsLibraries { get; set; }

    public bool RunSolution { get; set; }

    public bool OpenSolution { get; set; }

    public bool SeedTestData { get; set; }

    public string SeedTestDataScript { get; set; }

    public bool ImportCustomCode { get; set; }

    public bool ImportCustomCodeFromOlderExport { get; set; }

    public bool ExportExtractCustomCodeBatchFile { get; set; }

    public string CustomCodePath { get; set; }

    /// <summary>
    /// When it holds entries, these are the custom code roots and CustomCodePath is not used.
    /// </summary>
    public List<string> CustomCodePaths { get; set; }

    /// <summary>
    /// The custom code roots: CustomCodePaths when it holds any, else CustomCodePath; blank entries
    /// are skipped.
    /// </summary>
    public IReadOnlyList<string> GetCustomCodeRoots()
    {
        var roots = (CustomCodePaths ?? new List<string>()).Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
        if (roots.Count == 0 && !string.IsNullOrWhiteSpace(CustomCodePath))
            roots.Add(CustomCodePath);
        return roots;
    }

    public void SetCustomCodeRoots(IEnumerable<string> roots)
    {
        CustomCodePaths = roots?.Where(p => !string.IsNullOrWhiteSpace(p)).ToList() ?? new List<string>();
        CustomCodePath = CustomCodePaths.FirstOrDefault();
    }

    public SolutionExportSettings Clone()
    {
        var clone = (SolutionExportSettings)MemberwiseClone();
        clone.CustomCodePaths = CustomCodePaths?.ToList();
        return clone;
    }

    public static void Serialize(string file, SolutionExportSettings settings)
    {
        var folder = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(folder))
            Directory.CreateDirectory(folder);
        File.WriteAllText(file, JsonSerializer.Serialize(settings, JsonOptions));
    }

    /// <summary>
    /// Reads the settings of a file written by Serialize; a missing file gives new settings.
    /// </summary>
    public static SolutionExportSettings Deserialize(string file)
    {
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
            return new SolutionExportSettings();

        return JsonSerializer.Deserialize<SolutionExportSettings>(File.ReadAllText(file), JsonOptions) ?? new SolutionExportSettings();
    }
}
