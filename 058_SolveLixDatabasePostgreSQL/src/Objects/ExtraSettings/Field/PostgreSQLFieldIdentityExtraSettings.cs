/*
 * Holds the settings of an identity field: a seed and an increment, both starting at 1. It
 * supplies no code default, and Clone copies both values into a new instance through the private
 * copy constructor.
 */
using System;
using SolveLix.Database.PostgreSQL.Types;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;

[Serializable]
public sealed class PostgreSQLFieldIdentityExtraSettings: IPostgreSQLFieldExtraSettings
{
    /// <summary>
    /// Both values start at 1, so a new identity counts 1, 2, 3 and so on until they are changed.
    /// </summary>
    private int _seed = 1;
    private int _increment = 1;
        
    public PostgreSQLFieldIdentityExtraSettings()
    {
        
    }

    private PostgreSQLFieldIdentityExtraSettings(PostgreSQLFieldIdentityExtraSettings origin)
    {
        _seed = origin._seed;
        _increment = origin._increment;
    }

    public PostgreSQLFieldType Type => PostgreSQLFieldType.Identity;
        
    public int Seed
    {
        get => _seed; 
        set => _seed = value;
    }

    public int Increment
    {
        get => _increment;
        set => _increment = value;
    }

    public string? GetCodeDefault(NativeTypes type)
    {
        return null;
    }

    public IPostgreSQLFieldExtraSettings Clone()
    {
        return new PostgreSQLFieldIdentityExtraSettings(this);
    }
}
