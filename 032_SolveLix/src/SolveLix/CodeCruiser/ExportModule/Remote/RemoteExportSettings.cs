/*
 * Module-wide remote export settings that hold the sign-in login and password. Both are marked
 * JsonIgnore, so System.Text.Json leaves them out when it serializes this type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

public class RemoteExportSettings
{
    public static void Serialize(string file, RemoteExportSettings settings)
    {
    }

    public static RemoteExportSettings Deserialize(string file)
    {
        return new RemoteExportSettings();
    }

    [JsonIgnore]
    public string Login { get; set; } 
    [JsonIgnore]
    public string Password { get; set; }
}
