/*
 * Holds how to reach a PostgreSQL database: a connection string and optional platform settings.
 * Clone copies the string and clones the platform settings. Platform and Provider are fixed and
 * kept out of JSON. The system namespace is the "cc_system" schema, which IsSystem matches.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

[Serializable]
public sealed class PostgreSQLConnectionSettings: IDatabaseConnectionSettings
{
    private string? _connectionString;

    public PostgreSQLConnectionSettings()
    {
        
    }

    private PostgreSQLConnectionSettings(PostgreSQLConnectionSettings origin)
    {
        _connectionString = origin._connectionString;
        // Platform settings are cloned rather than shared; a null value stays null.
        PlatformSettings = origin.PlatformSettings?.Clone();
    }
    
    public string? ConnectionString
    {
        get => _connectionString;
        set => _connectionString = value;
    }

    public IDatabasePlatformSettings? PlatformSettings { get; set; }

    [JsonIgnore]
    public DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    [JsonIgnore]
    public string Provider => "Npgsql";
    public IDatabaseConnectionSettings Clone()
    {
        return new PostgreSQLConnectionSettings(this);
    }

    public bool IsSystem(string schemaName, string? tableName)
    {
        // Only the schema decides this and tableName is ignored. The match ignores case, so
        // "CC_System" counts as system too.
        return string.Equals(schemaName, "cc_system", StringComparison.InvariantCultureIgnoreCase);
    }

    public (string, string) GetSystemNamespace()
    {
        // The first element is the system schema and the second is an empty object name.
        return ("cc_system", "");
    }
}
