/*
 * Base settings for every database object: they hold the name and description and leave the
 * platform to each subclass. In JSON, Name is written first and a null description is left out.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using System.Text.Json.Serialization;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseObjectSettings : IDatabaseObjectSettings
{
    private string _name;
    private string _description;

    protected DatabaseObjectSettings() { }

    /// <summary>
    /// Copy constructor for the Clone methods of subclasses; it copies the name and description
    /// strings.
    /// </summary>
    protected DatabaseObjectSettings(DatabaseObjectSettings origin)
    {
        _name = origin._name;
        _description = origin._description;
    }

    [JsonPropertyOrder(-1)]
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    /// <summary>
    /// Not serialized; each subclass returns its own fixed platform.
    /// </summary>
    [JsonIgnore]
    public abstract DatabasePlatform Platform { get; }

    public override string ToString() => Name;
}
