/*
 * Holds the default value of a regular field. GetCodeDefault passes the native type and this
 * default to DefaultToCodeConverter to get a code-side default.
 */
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Field;

using System;
using Types;
using Utils;

/// <summary>Regular field extra settings</summary>
[Serializable]
public sealed class MySQLFieldRegularExtraSettings : IMySQLFieldExtraSettings
{
    /// <summary>
    /// Null until set. MySQLFieldSettings omits regular settings from JSON when this value is null
    /// or empty.
    /// </summary>
    private string? _defaultValue;

    /// <summary>Ctor</summary>
    public MySQLFieldRegularExtraSettings() { }

    /// <summary>
    /// Used only by Clone, and copies the default string into the new instance.
    /// </summary>
    private MySQLFieldRegularExtraSettings(MySQLFieldRegularExtraSettings origin) { _defaultValue = origin._defaultValue; }

    /// <inheritdoc />
    public MySQLFieldType Type => MySQLFieldType.Regular;

    /// <summary>Default value</summary>
    public string? DefaultValue { get { return _defaultValue; } set { _defaultValue = value; } }

    /// <inheritdoc />
    public string? GetCodeDefault(NativeTypes type) => DefaultToCodeConverter.ConvertDefault(type, DefaultValue);

    /// <inheritdoc />
    public IMySQLFieldExtraSettings Clone() => new MySQLFieldRegularExtraSettings(this);
}
