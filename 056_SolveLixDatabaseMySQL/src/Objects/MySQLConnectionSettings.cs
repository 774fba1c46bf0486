namespace SolveLix.Database.MySQL.Objects;

using Contracts;
using Contracts.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Text.Json.Serialization;

/// <summary>MySQL connection settings</summary>
[Serializable]
public sealed class MySQLConnectionSettings : IDatabaseConnectionSettings
{
    /// <summary>Ctor</summary>
    public MySQLConnectionSettings() { }

    private MySQLConnectionSettings(MySQLConnectionSettings origin)
    {
        ConnectionString = origin.ConnectionString;
        PlatformSettings = origin.PlatformSettings?.Clone();
    }

    /// <inheritdoc />
    public string ConnectionString { get; set; }

    /// <summary>Always MySQL platform settings, which the load filter and the system initialization read.</summary>
    [JsonIgnore]
    public IDatabasePlatformSettings? PlatformSettings { get; set; } = new MySQLPlatformSettings();

    /// <inheritdoc />
    [JsonIgnore] public DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <inheritdoc />
    [JsonIgnore] public string Provider => "MySql.Data.MySqlClient";

    /// <inheritdoc />
    public IDatabaseConnectionSettings Clone() => new MySQLConnectionSettings(this);

    /// <summary>System objects are the "sys_" tables of the connection's database.</summary>
    public bool IsSystem(string schemaName, string tableName)
    {
        var (schema, prefix) = GetSystemNamespace();

        return string.Equals(schemaName, schema, StringComparison.OrdinalIgnoreCase)
               && tableName != null
               && tableName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The connection's database and the system table prefix.</summary>
    public (string Schema, string Table) GetSystemNamespace()
        => (new MySqlConnectionStringBuilder(ConnectionString ?? string.Empty).Database, MySQLDefaults.SystemPrefix);
}
