/*
 * Marks a data object as a table and carries no data, so Clone just returns a fresh instance whose
 * Type is Table.
 */
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Object;

using System;

/// <summary>Database table extra settings</summary>
[Serializable]
public sealed class MySQLDataObjectTableExtraSettings : IMySQLDataObjectExtraSettings
{
    /// <summary>Ctor</summary>
    public MySQLDataObjectTableExtraSettings() { }

    /// <summary>
    /// There is no state to copy, so the origin argument is never read.
    /// </summary>
    private MySQLDataObjectTableExtraSettings(MySQLDataObjectTableExtraSettings origin) { }

    /// <inheritdoc />
    public MySQLDataObjectType Type => MySQLDataObjectType.Table;

    /// <inheritdoc />
    public IMySQLDataObjectExtraSettings Clone() => new MySQLDataObjectTableExtraSettings(this);
}
