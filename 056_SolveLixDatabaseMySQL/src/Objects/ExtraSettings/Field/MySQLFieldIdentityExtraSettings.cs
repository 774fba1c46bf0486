/*
 * Holds the seed and increment of an identity field. Type is fixed to Identity, no code default is
 * supplied, and Clone copies both numbers into a new instance.
 */
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Field;

using System;
using MySQL.Types;

/// <summary>Identity field extra settings</summary>
[Serializable]
public sealed class MySQLFieldIdentityExtraSettings : IMySQLFieldExtraSettings
{
    /// <summary>
    /// Both values start at 1 for instances made by the public constructor.
    /// </summary>
    private int _seed = 1;
    private int _increment = 1;

    /// <summary>Ctor</summary>
    public MySQLFieldIdentityExtraSettings() {}

    /// <summary>
    /// Used only by Clone. The copy constructor overwrites the initial values of 1 with the
    /// origin's values, so later edits to the clone leave the origin unchanged.
    /// </summary>
    private MySQLFieldIdentityExtraSettings(MySQLFieldIdentityExtraSettings origin)
    {
        _seed       = origin._seed;
        _increment  = origin._increment;
    }

    /// <inheritdoc />
    public MySQLFieldType Type => MySQLFieldType.Identity;

    /// <summary>Field seed</summary>
    public int Seed             { get { return _seed;       } set { _seed       = value; } }

    /// <summary>Field increment</summary>
    public int Increment        { get { return _increment;  } set { _increment  = value; } }

    /// <inheritdoc />
    public string? GetCodeDefault(NativeTypes type) => null;

    /// <inheritdoc />
    public IMySQLFieldExtraSettings Clone() => new MySQLFieldIdentityExtraSettings(this);
}
