/*
 * Holds the SQL body of a view. Body carries the ViewBodySeparateFileStringJsonConverter
 * attribute, which controls how it is serialized, and Clone copies the body.
 */
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Object;

using System;

/// <summary>Database view extra settings</summary>
[Serializable]
public sealed class MySQLDataObjectViewExtraSettings : IMySQLDataObjectExtraSettings
{
    /// <summary>
    /// Null for a view whose body has not been set.
    /// </summary>
    private string? _body;

    /// <summary>Ctor</summary>
    public MySQLDataObjectViewExtraSettings() { }

    /// <summary>
    /// Used only by Clone, and copies the body string.
    /// </summary>
    private MySQLDataObjectViewExtraSettings(MySQLDataObjectViewExtraSettings origin) { _body = origin._body; }

    /// <inheritdoc />
    public MySQLDataObjectType Type => MySQLDataObjectType.View;

    /// <summary>View body</summary>
    [SolveLix.Database.Contracts.Serialization.ViewBodySeparateFileStringJsonConverter]
    public string? Body { get { return _body; } set { _body = value; } }

    /// <inheritdoc />
    public IMySQLDataObjectExtraSettings Clone() => new MySQLDataObjectViewExtraSettings(this);
}
