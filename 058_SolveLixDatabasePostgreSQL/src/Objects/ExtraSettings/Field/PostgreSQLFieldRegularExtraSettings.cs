/*
 * Holds the settings of a regular field: an optional default value stored as SQL text.
 * GetCodeDefault hands that text and the field's native type to the converter, and Clone copies
 * the default value into a new instance.
 */
using System;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.Database.PostgreSQL.Utils;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

[Serializable]
public sealed class PostgreSQLFieldRegularExtraSettings: IPostgreSQLFieldExtraSettings
{
    private string? _defaultValue;

    public PostgreSQLFieldRegularExtraSettings()
    {
        
    }

    private PostgreSQLFieldRegularExtraSettings(PostgreSQLFieldRegularExtraSettings origin)
    {
        _defaultValue = origin._defaultValue;
    }
        
    public PostgreSQLFieldType Type => PostgreSQLFieldType.Regular;

    public string? DefaultValue
    {
        get => _defaultValue;
        set => _defaultValue = value;
    }

    public string? GetCodeDefault(NativeTypes type)
    {
        // A null or empty DefaultValue is still passed on, so the converter decides what such
        // input yields.
        return DefaultToCodeConverter.ConvertDefault(type, DefaultValue);
    }

    public IPostgreSQLFieldExtraSettings Clone()
    {
        return new PostgreSQLFieldRegularExtraSettings(this);
    }
}
