/*
 * Holds the settings of a computed field: a nullable SQL body that is read and written freely. It
 * never supplies a code default, and Clone copies the body through the private copy constructor.
 */
using System;
using SolveLix.Database.PostgreSQL.Types;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

[Serializable]
public sealed class PostgreSQLFieldComputedExtraSettings: IPostgreSQLFieldExtraSettings
{
    private string? _body;

    public PostgreSQLFieldComputedExtraSettings()
    {
        
    }

    private PostgreSQLFieldComputedExtraSettings(PostgreSQLFieldComputedExtraSettings origin)
    {
        _body = origin._body;
    }

    public PostgreSQLFieldType Type => PostgreSQLFieldType.Computed;
    
    public string? Body
    {
        get => _body;
        set => _body = value;
    }

    public string? GetCodeDefault(NativeTypes type)
    {
        // A computed column has no default value to turn into code, so the result is null for
        // every native type.
        return null;
    }
        
    public IPostgreSQLFieldExtraSettings Clone()
    {
        return new PostgreSQLFieldComputedExtraSettings(this);
    }
}
