/*
 * Holds a four-part version plus its update time as JSON, with conversion to System.Version and
 * dotted text such as 1.2.3.4.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.Versions.Contracts;

public class VersionInfo
{
    [JsonPropertyName("major")]
    public int Major { get; set; }

    [JsonPropertyName("minor")]
    public int Minor { get; set; }

    [JsonPropertyName("build")]
    public int Build { get; set; }

    [JsonPropertyName("revision")]
    public int Revision { get; set; }

    [JsonPropertyName("updated")]
    public DateTime Updated { get; set; }

    /// <summary>
    /// System.Version rejects negative parts, so any negative field makes this conversion throw, as
    /// does a null VersionInfo.
    /// </summary>
    public static implicit operator Version(VersionInfo versionInfo) =>
        new Version(versionInfo.Major, versionInfo.Minor, versionInfo.Build, versionInfo.Revision);

    public override string ToString() =>
        $"{Major}.{Minor}.{Build}.{Revision}";
}
