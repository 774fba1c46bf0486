/*
 * Builds the MySQL type catalog. Fill_56, reached through FillAll, registers in the supplied
 * helper each MySQL type name with its native enum member, the data-type GUIDs it can map to, its
 * configuration flags and its aliases. Names with a fixed mapping get a provider that returns one
 * GUID whatever the arguments. Integer and binary types use providers that choose GUIDs from
 * precision or length, uniting the exact matches with looser candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.MySQL.Types;

using static SystemTypeConfigurations;
using static SolveLix.DatatypeSystem.Contracts.DataTypeGuids;

public static class SystemTypeDeclarations
{
    /// <summary>
    /// MySQL Data Types
    ///	http://dev.mysql.com/doc/refman/5.7/en/data-types.html
    /// </summary>
    public static void Fill_56(ISystemTypeHelper helper)
    {
        // Each call gives the script name, its mapping, its flags and any extra aliases. The
        // native member is looked up from the same name, so it is None when no NativeTypes member
        // carries that name.
        AddType("bigint", SignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("bigint unsigned", UnsignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper, "serial");
        AddType("binary", BinaryDataTypeProvider, HasLength | IsLOB, helper);
        // "bit" uses the unsigned integer provider, so bit(1) also maps to Bool, in line with its
        // "bool" and "boolean" aliases.
        AddType("bit", UnsignedIntegerDataTypeProvider, HasPrecision, helper, "bool", "boolean");
        AddType("blob", ByteArray, HasLength | IsLOB, helper);
        AddType("char", String, HasLength | HasCollation, helper);
        AddType("char byte", ByteArray, HasLength | IsLOB, helper);
        AddType("character varying", String, HasLength | HasCollation | IsUnicode, helper, "varchar");
        AddType("date", DateTime, None, helper);
        AddType("datetime", DateTime, HasPrecision, helper);
        AddType("datetimeoffset", DateTimeOffset, HasPrecision, helper);
        AddType("decimal", Decimal, HasPrecision | HasScale, helper, "dec", "fixed", "numeric");
        AddType("double", Double, HasPrecision | HasScale, helper, "real");
        AddType("double unsigned", Double, HasPrecision | HasScale, helper);
        AddType("enum", String, None, helper);
        AddType("float", Float, HasPrecision | HasScale, helper);
        AddType("float unsigned", Float, HasPrecision | HasScale, helper);
        AddType("int", SignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper, "integer");
        AddType("int unsigned", UnsignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper, "integer unsigned");
        AddType("json", String, None, helper);
        AddType("longblob", ByteArray, HasLength | IsLOB, helper);
        AddType("longtext", String, HasLength | HasCollation, helper);
        AddType("mediumblob", ByteArray, HasLength | IsLOB, helper);
        AddType("mediumint", SignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("mediumint unsigned", UnsignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("mediumtext", String, HasLength | HasCollation, helper);
        AddType("national char", String, HasCollation, helper, "nchar");
        AddType("national varchar", String, HasLength | HasCollation | IsUnicode, helper, "nvarchar");
        AddType("set", String, None, helper);
        AddType("smallint", SignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("smallint unsigned", UnsignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("text", String, HasLength | HasCollation, helper);
        AddType("time", TimeSpan, None, helper);
        AddType("timestamp", DateTime, None, helper);
        AddType("tinyblob", ByteArray, HasLength | IsLOB, helper);
        AddType("tinyint", SignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("tinyint unsigned", UnsignedIntegerDataTypeProvider, HasPrecision | IdentityAvaliable, helper);
        AddType("tinytext", String, HasLength | HasCollation, helper);
        AddType("varbinary", ByteArray, HasLength | IsLOB, helper);
        AddType("year", Int, None, helper);
    }

    #region FillDbTypeSystemHelper

    /// <summary>
    /// Single entry point that fills the helper; it runs only Fill_56.
    /// </summary>
    public static void FillAll(ISystemTypeHelper helper)
    {
        Fill_56(helper);
    }

    #endregion

    #region AddType()-methods

    /// <summary>
    /// Wraps a single GUID in a provider that ignores length, precision, scale and exactness.
    /// </summary>
    private static void AddType(string typeName, Guid dataType, SystemTypeConfigurations config,
        ISystemTypeHelper helper, params string[] aliases) =>
        AddType(
            typeName,
            typeof(NativeTypes).ToNativeType(typeName),
            (_, _, _, _) => [dataType],
            config,
            helper,
            aliases);

    /// <summary>
    /// Used for types whose GUIDs depend on their parameters. It resolves the native member from
    /// the name, then defers to the full overload.
    /// </summary>
    private static void AddType(string typeName,
        Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, SystemTypeConfigurations config,
        ISystemTypeHelper helper, params string[] aliases) =>
        AddType(typeName, typeof(NativeTypes).ToNativeType(typeName), dataTypeProvider, config, helper,
            aliases);

    private static void AddType(string typeName, NativeTypes baseType,
        Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, SystemTypeConfigurations config,
        ISystemTypeHelper helper, params string[] aliases)
    {
        var descriptor = new SystemTypeDescriptor(
            typeName,
            baseType,
            dataTypeProvider,
            typeName,
            config
        );
        AddToHelper(helper, descriptor, aliases);
    }

    /// <summary>
    /// When the descriptor has a non-empty ScriptName, that name heads the alias list, followed by
    /// the given aliases. Otherwise null is passed and the given aliases are not handed over.
    /// </summary>
    private static void AddToHelper(ISystemTypeHelper helper, SystemTypeDescriptor descriptor, params string[] aliases)
    {
        List<string>? aliasesToAdd = null;
        if (!string.IsNullOrEmpty(descriptor.ScriptName))
        {
            aliasesToAdd = new List<string>(aliases.Length + 4) { descriptor.ScriptName };
            aliasesToAdd.AddRange(aliases);
        }

        helper.AddDescriptor(descriptor, aliasesToAdd);
    }

    #endregion

    #region DataType providers

    /// <summary>
    /// When exact, a 16-byte length maps to Guid and any other length to ByteArray. The method then
    /// unites that with its own non-exact result, which is always ByteArray. So length 16 gives
    /// {Guid, ByteArray} and length 10 gives {ByteArray}.
    /// </summary>
    private static IEnumerable<Guid> BinaryDataTypeProvider(int length, byte? precision, sbyte? scale,
        bool exact = true)
    {
        var result = new HashSet<Guid>();
        if (exact && length == 16)
        {
            result.Add(Guid);
        }
        else
        {
            result.Add(ByteArray);
        }

        if (!exact)
        {
            return result.ToArray();
        }

        return result.Union(BinaryDataTypeProvider(length, precision, scale, false)).ToArray();
    }

    private static IEnumerable<Guid> SignedIntegerDataTypeProvider(int length, byte? precision, sbyte? scale,
        bool exact = true)
    {
        return IntegerDataTypeProvider(true, length, precision, scale, exact);
    }

    private static IEnumerable<Guid> UnsignedIntegerDataTypeProvider(int length, byte? precision, sbyte? scale,
        bool exact = true)
    {
        return IntegerDataTypeProvider(false, length, precision, scale, exact);
    }

    /// <summary>
    /// Collects candidate GUIDs by precision bands: 2–3 SByte/Byte, 4–5 Short/UShort, 6–10 Int/UInt
    /// and 11–19 Long/ULong, with Decimal always added. For a signed type a band adds both of its
    /// types; for an unsigned type it adds only the unsigned one. The exact pass keeps the band
    /// that contains the precision. The recursive non-exact pass keeps every band whose maximum is
    /// not below the precision, that is, all the wider types.
    /// </summary>
    private static IEnumerable<Guid> IntegerDataTypeProvider(bool signed, int length, byte? precision, sbyte? scale,
        bool exact)
    {
        HashSet<Guid> types = new();

        // && binds tighter than ||, so a non-exact call rejects only bands that are too narrow,
        // while an exact call rejects any band outside [min, max].
        void AddTypes(int minPrecision, int maxPrecision, Guid signedDataType, Guid unsignedDataType)
        {
            if (!exact && (int?)precision > maxPrecision ||
                exact && ((int?)precision < minPrecision || (int?)precision > maxPrecision))
            {
                return;
            }

            if (signed)
            {
                types.Add(signedDataType);
            }

            types.Add(unsignedDataType);
        }

        // A missing precision becomes 255, which fits no band. The exact pass then yields only
        // Decimal and the union adds Bool, giving {Decimal, Bool}.
        precision ??= 255;
        if (exact)
        {
            // When exact, only precision 1 counts as Bool; the non-exact pass adds Bool for every
            // precision.
            if ((int?)precision == 1)
            {
                types.Add(Bool);
            }
        }
        else
        {
            types.Add(Bool);
        }

        AddTypes(2, 3, SByte, Byte);
        AddTypes(4, 5, Short, UShort);
        AddTypes(6, 10, Int, UInt);
        AddTypes(11, 19, Long, ULong);
        types.Add(Decimal);
        if (!exact)
        {
            return types.ToArray();
        }

        // Example: signed precision 5 gives Short, UShort and Decimal in the exact pass, and the
        // non-exact pass adds Bool, Int, UInt, Long and ULong. Precision is already non-null here,
        // so the recursion sees the same value.
        return types.Union(IntegerDataTypeProvider(signed, length, precision, scale, false)).ToArray();
    }

    #endregion
}
