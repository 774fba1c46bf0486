/*
 * Per-solution remote export settings whose Preview flag decides whether the module checks for
 * screens before export. JsonIgnore keeps the flag out of System.Text.Json output.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.ExportModule.Remote;
public class RemoteExportSolutionSettings
{
    public static void Serialize(string file, RemoteExportSolutionSettings settings)
    {
    }

    public static RemoteExportSolutionSettings Deserialize(string file)
    {
        return new RemoteExportSolutionSettings();
    }

    [JsonIgnore]
    public bool Preview { get; set; }
}
