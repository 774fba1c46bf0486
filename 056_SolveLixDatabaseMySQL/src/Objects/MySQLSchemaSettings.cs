/*
 * Schema settings for the MySQL platform. Platform reports MySQLPlatformManager.Platform and is
 * left out of JSON, and Clone builds a new instance through the base copy constructor.
 */
namespace SolveLix.Database.MySQL.Objects;

using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using Database.Objects;
using System.Text.Json.Serialization;

/// <summary>Database schema settings</summary>
public sealed class MySQLSchemaSettings : DatabaseSchemaSettings
{
    /// <summary>Ctor</summary>
    public MySQLSchemaSettings() { }

    /// <summary>
    /// Adds no state of its own, so copying is left entirely to the base constructor.
    /// </summary>
    private MySQLSchemaSettings(MySQLSchemaSettings origin) : base(origin) { }

    /// <inheritdoc />
    [JsonIgnore] public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <inheritdoc />
    public override IDatabaseSchemaSettings Clone() => new MySQLSchemaSettings(this);
}
