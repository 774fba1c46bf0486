using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SolveLix.Versions.Contracts;

public class VersionsInfo
{
    [JsonPropertyName("company")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Company { get; set; }

    [JsonPropertyName("copyright")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Copyright { get; set; }

    [JsonPropertyName("trademark")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Trademark { get; set; }

    [JsonPropertyName("components")]
    public ComponentInfo[] Components { get;  set; }

    /// <summary>
    /// Builds a document holding only the components, in a fresh array that points to the same
    /// ComponentInfo objects; the three text fields stay null, and a null Components array throws
    /// in the List constructor.
    /// </summary>
    public VersionsInfo AsDeclaration() =>
        new VersionsInfo
        {
            Components = new List<ComponentInfo>(Components).ToArray()
        };
}
