using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using System.Text.Json.Serialization;

namespace SolveLix.Database.Objects;

/// <summary>
/// Base of every database object: it owns its settings and takes its platform and name from them.
/// </summary>
[Serializable]
public abstract class DatabaseObject<TSettings> : IDatabaseObject
      where TSettings : DatabaseObjectSettings, new()
{
    private TSettings _settings;

    /// <summary>
    /// Null settings are replaced with new default settings.
    /// </summary>
    protected DatabaseObject(TSettings settings = null)
    {
        _settings = settings ?? new TSettings();
    }

    public TSettings Settings
    {
        get => _settings;
        set => _settings = value;
    }

    [JsonIgnore]
    public string Name => Settings.Name;

    [JsonIgnore]
    public DatabasePlatform Platform => Settings.Platform;

    IDatabaseObjectSettings IDatabaseObject.Settings => Settings;

    public virtual bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings) => false;

    public override string ToString() => Settings.ToString();
}
