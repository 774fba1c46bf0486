/*
 * MySQL index settings add the platform and whether the server chose the name; Clone returns a new
 * instance of this same class.
 */
namespace SolveLix.Database.MySQL.Objects;

using Contracts;
using Contracts.Objects;
using Database.Objects;
using System;
using System.Text.Json.Serialization;

/// <summary>Index settings</summary>
[Serializable]
public sealed class MySQLDataObjectIndexSettings : DatabaseDataObjectIndexSettings, IConstraintSettings
{
    /// <summary>Ctor</summary>
    public MySQLDataObjectIndexSettings() { }

    /// <summary>
    /// Used only by Clone. There is no state of its own, so copying is left entirely to the base
    /// constructor.
    /// </summary>
    private MySQLDataObjectIndexSettings(MySQLDataObjectIndexSettings origin) : base(origin) { }

    /// <summary>An index without a name is named by the server.</summary>
    [JsonIgnore] public bool IsSystemNamed => string.IsNullOrEmpty(Name);

    /// <inheritdoc />
    [JsonIgnore] public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    /// <inheritdoc />
    public override IDatabaseDataObjectIndexSettings Clone() => new MySQLDataObjectIndexSettings(this);
}
