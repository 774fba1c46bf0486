/*
 * Models one component entry of the versions JSON: an id, two names, a nested VersionInfo, and a
 * changelog, image and details. Those last three are left out of the output while null, their
 * default.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.Versions.Contracts;

public class ComponentInfo
{
    [JsonPropertyName("id")]
    public Guid Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("componentName")]
    public string ComponentName { get; set; }

    [JsonPropertyName("version")]
    public VersionInfo Version { get; set; }

    [JsonPropertyName("changelog")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public Uri Changelog { get; set; }

    [JsonPropertyName("image")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Image { get; set; }

    [JsonPropertyName("details")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Details { get; set; }
}
