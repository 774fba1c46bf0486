/*
 * Builds the catalogue of Oracle column types and registers each one with a type helper. Every
 * AddType overload funnels into one that takes the NativeTypes member resolved from the name,
 * wraps the data-type mapping in a provider function and uses the name as both type name and
 * script name. AddToHelper then registers the descriptor under that name plus any aliases. Most
 * types map to a single data-type GUID, while NUMBER, RAW and the timestamps use providers that
 * pick candidates from length, precision and scale.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Database.Oracle.Types
{
    public static class SystemTypeDeclarations
    {
        public static void Fill_11gRelease2(ISystemTypeHelper helper)
        {
            AddType("BFILE", DataTypeGuids.ByteArray, SystemTypeConfigurations.IsLOB, helper);

            AddType("BINARY_DOUBLE", DataTypeGuids.Double, SystemTypeConfigurations.None, helper);

            AddType("BINARY_FLOAT", DataTypeGuids.Float, SystemTypeConfigurations.None, helper);

            AddType("BLOB", DataTypeGuids.ByteArray, SystemTypeConfigurations.IsLOB, helper);

            AddType("CHAR", DataTypeGuids.String, SystemTypeConfigurations.HasCollation, helper);

            AddType("CLOB", DataTypeGuids.String, SystemTypeConfigurations.IsLOB | SystemTypeConfigurations.HasCollation, helper);

            AddType("DATE", DataTypeGuids.DateTime, SystemTypeConfigurations.None, helper);

            AddType("INTERVAL DAY TO SECOND", DataTypeGuids.TimeSpan, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale, helper);

            AddType("INTERVAL YEAR TO MONTH", DataTypeGuids.Int, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale, helper);

            AddType("LONG", DataTypeGuids.String, SystemTypeConfigurations.IsLOB | SystemTypeConfigurations.HasCollation, helper);

            AddType("LONG RAW", DataTypeGuids.ByteArray, SystemTypeConfigurations.IsLOB, helper);

            AddType("NCHAR", DataTypeGuids.String, SystemTypeConfigurations.HasCollation | SystemTypeConfigurations.IsUnicode, helper);

            AddType("NCLOB", DataTypeGuids.String, SystemTypeConfigurations.HasCollation | SystemTypeConfigurations.IsUnicode | SystemTypeConfigurations.IsLOB, helper);

            // NUMBER can also be found under the aliases FLOAT and INT, and its candidate types
            // depend on precision and scale.
            AddType("NUMBER", NumberDataTypeProvider, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale, helper, "FLOAT", "INT");

            AddType("NVARCHAR2", DataTypeGuids.String, SystemTypeConfigurations.HasCollation | SystemTypeConfigurations.HasLength | SystemTypeConfigurations.IsUnicode, helper);

            AddType("RAW", RawDataTypeProvider, SystemTypeConfigurations.HasLength, helper);

            AddType("ROWID", DataTypeGuids.String, SystemTypeConfigurations.None, helper);

            //// --- Timestamps

            AddType("TIMESTAMP", TimestampDataTypeProvider, SystemTypeConfigurations.HasScale, helper);

            AddType("TIMESTAMP WITH LOCAL TIME ZONE", TimestampDataTypeProvider, SystemTypeConfigurations.HasScale, helper);

            AddType("TIMESTAMP WITH TIME ZONE", TimestampDataTypeProvider, SystemTypeConfigurations.HasScale, helper);

            AddType("UROWID", DataTypeGuids.String, SystemTypeConfigurations.HasLength, helper);

            AddType("VARCHAR2", DataTypeGuids.String, SystemTypeConfigurations.HasCollation | SystemTypeConfigurations.HasLength, helper, "VARCHAR");
        }

        /// <summary>
        /// Delegates to the single declaration set, so FillAll and Fill_11gRelease2 register the
        /// same types.
        /// </summary>
        public static void FillAll(ISystemTypeHelper helper)
        {
            Fill_11gRelease2(helper);
        }

        /// <summary>
        /// Wraps the fixed GUID in a provider that ignores length, precision, scale and the flag,
        /// so the type always reports that one data type.
        /// </summary>
        static void AddType(string typeName, Guid dataType, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            AddType(typeName, NativeTypesExtensions.ToNativeType(typeof(NativeTypes), typeName),
                (_, __, ___, ____) => new[] { dataType }, config,
                helper, aliases);
        }

        static void AddType(string typeName, Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            AddType(typeName, NativeTypesExtensions.ToNativeType(typeof(NativeTypes), typeName),
                dataTypeProvider, config,
                helper, aliases);
        }

        /// <summary>
        /// Both callers pass the attribute lookup result as baseType, so a name with no matching
        /// enum member gets NativeTypes.None. The type name also becomes the script name.
        /// </summary>
        static void AddType(string typeName, NativeTypes baseType, Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            var descriptor = new SystemTypeDescriptor(typeName, baseType, dataTypeProvider, typeName, config);

            AddToHelper(helper, descriptor, aliases);
        }

        /// <summary>
        /// Registers the descriptor under its script name followed by its aliases. If the script
        /// name is empty, the helper receives null instead of a list and the aliases are dropped.
        /// </summary>
        static void AddToHelper(ISystemTypeHelper helper, SystemTypeDescriptor descriptor, params string[] aliases)
        {
            List<string> names = null;
            if (string.IsNullOrEmpty(descriptor.ScriptName) is false)
            {
                names = new List<string>(aliases.Length + 4) { descriptor.ScriptName };
                names.AddRange(aliases);
            }
            helper.AddDescriptor(descriptor, names);
        }

        #region Data Type Providers

        /// <summary>
        /// With the flag true, types whose precision matches exactly come first, followed by the
        /// relaxed "precision at most" pass. Every exact match also passes the relaxed test, so the
        /// contents equal the relaxed set and only the order differs. Decimal is always included.
        /// </summary>
        static IEnumerable<Guid> NumberDataTypeProvider(int length, byte? precision, sbyte? scale, bool exact = true)
        {
            var types = new HashSet<Guid>();

            // A missing precision becomes 255, above every threshold, so an unconstrained NUMBER
            // yields only Decimal. A missing scale counts as an integer.
            precision ??= 255;
            scale ??= 0;

            // Zero or negative scale takes the integer branch. For example, NUMBER(10,0) gives
            // Int, UInt and Decimal exactly, then the relaxed pass adds Long and ULong because 10
            // is also at most 19.
            if (scale <= 0)
            {
                if (exact ? precision == 1 : precision <= 1)
                    types.Add(DataTypeGuids.Bool);

                if (exact ? precision == 3 : precision <= 3)
                {
                    types.Add(DataTypeGuids.Byte);
                    types.Add(DataTypeGuids.SByte);
                }

                if (exact ? precision == 5 : precision <= 5)
                {
                    types.Add(DataTypeGuids.Short);
                    types.Add(DataTypeGuids.UShort);
                }

                if (exact ? precision == 10 : precision <= 10)
                {
                    types.Add(DataTypeGuids.Int);
                    types.Add(DataTypeGuids.UInt);
                }

                if (exact ? precision == 19 : precision <= 19)
                {
                    types.Add(DataTypeGuids.Long);
                    types.Add(DataTypeGuids.ULong);
                }
            }
            else
            {
                // With positive scale, NUMBER(6,2) gives Float and Decimal exactly, and the
                // relaxed pass adds Double.
                if (exact ? precision == 6 : precision <= 6)
                    types.Add(DataTypeGuids.Float);

                if (exact ? precision == 15 : precision <= 15)
                    types.Add(DataTypeGuids.Double);
            }

            types.Add(DataTypeGuids.Decimal);

            // The recursive call receives the already defaulted precision and scale with the flag
            // false, so it recurses only once.
            return exact ? types.Union(NumberDataTypeProvider(length, precision, scale, false)).ToArray() : types.ToArray();
        }

        static IEnumerable<Guid> TimestampDataTypeProvider(int length, byte? precision, sbyte? scale, bool exact = true)
        {
            // Every timestamp variant maps to both DateTime and DateTimeOffset, whatever its
            // scale.
            return new[] { DataTypeGuids.DateTime, DataTypeGuids.DateTimeOffset };
        }

        static IEnumerable<Guid> RawDataTypeProvider(int length, byte? precision, sbyte? scale, bool exact = true)
        {
            var types = new HashSet<Guid>();

            // Only a 16-byte RAW with the flag set offers Guid. The relaxed pass always adds
            // ByteArray, so RAW(16) yields Guid then ByteArray, and any other length yields only
            // ByteArray.
            if (exact && length == 16)
                types.Add(DataTypeGuids.Guid);
            else
                types.Add(DataTypeGuids.ByteArray);

            return exact ? types.Union(RawDataTypeProvider(length, precision, scale, false)).ToArray() : types.ToArray();
        }

        #endregion
    }
}
