/*
 * Holds the expression body of a computed field. Type is fixed to Computed, no code default is
 * supplied, and Clone copies the body into a new instance.
 */
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Field;

using MySQL.Types;
using System;

/// <summary>Computed field extra settings </summary>
[Serializable]
public sealed class MySQLFieldComputedExtraSettings : IMySQLFieldExtraSettings
{
    /// <summary>
    /// Null until a body is assigned.
    /// </summary>
    private string? _body;

    /// <summary> Ctor </summary>
    public MySQLFieldComputedExtraSettings() { }

    /// <summary>
    /// Used only by Clone, and copies just the body string, which is immutable, so the copy shares
    /// no mutable state.
    /// </summary>
    private MySQLFieldComputedExtraSettings(MySQLFieldComputedExtraSettings origin) { _body = origin._body; }

    /// <inheritdoc />
    public MySQLFieldType Type => MySQLFieldType.Computed;

    /// <summary>Computed body</summary>
    public string? Body { get { return _body; } set { _body = value; } }

    /// <inheritdoc />
    public string? GetCodeDefault(NativeTypes type) => null;

    /// <inheritdoc />
    public IMySQLFieldExtraSettings Clone() => new MySQLFieldComputedExtraSettings(this);
}
