/*
 * Registers the built-in PostgreSQL types with a type helper. Fill_95 declares each type with its
 * canonical name, the data-type GUIDs it maps to, configuration flags and alias names, and FillAll
 * runs Fill_95 as the full set. Every AddType overload funnels into the one taking a GUID
 * provider: a single GUID is wrapped in a provider that ignores length, precision and scale, and
 * the NativeTypes value is found from the type name through the SystemTypeName attribute. The
 * descriptor's script name equals its type name, and AddToHelper passes that name followed by the
 * aliases, so each entry is reachable by canonical name or any alias.
 */
using System;
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.PostgreSQL.Types
{
    using TypeGuidProvider = Func<int, byte?, sbyte?, IEnumerable<Guid>>;
    public static class SystemTypeDeclarations
    {
        public static void Fill_95(ISystemTypeHelper helper)
        {
            // Names and aliases across all entries must stay unique after normalization, and each
            // type name must yield a distinct NativeTypes value, because the helper adds them with
            // Dictionary.Add and a repeated key throws ArgumentException.
            AddType("bigint", DataTypeGuids.Long, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "int8");
            AddType("bigserial", DataTypeGuids.Long, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "serial8");
            AddType("boolean", DataTypeGuids.Bool, SystemTypeConfigurations.None, helper, "bool");
            AddType("bytea", DataTypeGuids.ByteArray, SystemTypeConfigurations.HasLength | SystemTypeConfigurations.IsLOB, helper);
            AddType("character", DataTypeGuids.String, SystemTypeConfigurations.HasLength | SystemTypeConfigurations.HasCollation, helper, "char");
            AddType("character varying", DataTypeGuids.String, SystemTypeConfigurations.HasLength | SystemTypeConfigurations.HasCollation, helper, "varchar");
            AddType("date", DataTypeGuids.DateTime, SystemTypeConfigurations.None, helper);
            AddType("double precision", DataTypeGuids.Double, SystemTypeConfigurations.HasPrecision, helper, "float8");
            // Integer gets two aliases, so "integer", "int" and "int4" all resolve to the same
            // descriptor.
            AddType("integer", DataTypeGuids.Int, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "int", "int4");
            AddType("interval", DataTypeGuids.TimeSpan, SystemTypeConfigurations.HasPrecision, helper);
            AddType("json", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("jsonb", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("money", DataTypeGuids.Decimal, SystemTypeConfigurations.None, helper);
            AddType("numeric", DataTypeGuids.Decimal, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale, helper, "decimal");
            AddType("real", DataTypeGuids.Float, SystemTypeConfigurations.HasPrecision, helper, "float4");
            // The lambda ignores length, precision and scale and always offers three GUIDs, so
            // smallint serves short, byte and signed byte data types.
            AddType("smallint", (_, _, _) => [DataTypeGuids.Short, DataTypeGuids.Byte, DataTypeGuids.SByte],
                SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "int2");
            AddType("smallserial", DataTypeGuids.Short, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "serial2");
            AddType("serial", DataTypeGuids.Int, SystemTypeConfigurations.HasPrecision | SystemTypeConfigurations.HasScale | SystemTypeConfigurations.IdentityAvaliable, helper, "serial4");
            AddType("text", DataTypeGuids.String, SystemTypeConfigurations.HasCollation, helper);
            AddType("time", DataTypeGuids.TimeSpan, SystemTypeConfigurations.HasPrecision, helper);
            AddType("time with time zone", DataTypeGuids.DateTimeOffset, SystemTypeConfigurations.HasPrecision, helper, "timetz");
            AddType("timestamp", DataTypeGuids.DateTime, SystemTypeConfigurations.HasPrecision, helper);
            AddType("timestamp with time zone", DataTypeGuids.DateTime, SystemTypeConfigurations.HasPrecision, helper, "timestamptz");
            AddType("uuid", DataTypeGuids.Guid, SystemTypeConfigurations.None, helper);
            AddType("xml", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("cidr", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("inet", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("macaddr", DataTypeGuids.String, SystemTypeConfigurations.None, helper);
            AddType("bit", DataTypeGuids.ByteArray, SystemTypeConfigurations.HasLength, helper);
            AddType("bit varying", DataTypeGuids.ByteArray, SystemTypeConfigurations.HasLength, helper, "varbit");
            // Listed apart from "timestamp", so it has its own descriptor rather than being an
            // alias of it.
            AddType("timestamp without time zone", DataTypeGuids.DateTime, SystemTypeConfigurations.HasPrecision, helper);
        }

        public static void FillAll(ISystemTypeHelper helper)
        {
            Fill_95(helper);
        }

        /// <summary>
        /// Wraps the fixed GUID in a provider that returns it whatever arguments it receives.
        /// </summary>
        private static void AddType(string typeName, Guid dataType, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            AddType(typeName, typeof(NativeTypes).ToNativeType(typeName), (_, _, _) => [dataType], config, helper, aliases);
        }
        private static void AddType(string typeName, TypeGuidProvider dataTypeProvider, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            AddType(typeName, typeof(NativeTypes).ToNativeType(typeName), dataTypeProvider, config, helper, aliases);
        }

        /// <summary>
        /// The type name doubles as the script name, so ScriptName is never empty for descriptors
        /// built here and the names list is always built.
        /// </summary>
        private static void AddType(string typeName, NativeTypes baseType, TypeGuidProvider dataTypeProvider, SystemTypeConfigurations config, ISystemTypeHelper helper, params string[] aliases)
        {
            var descriptor = new SystemTypeDescriptor(typeName, baseType, dataTypeProvider, typeName, config);
            AddToHelper(helper, descriptor, aliases);
        }

        private static void AddToHelper(ISystemTypeHelper helper, SystemTypeDescriptor descriptor, params string[] aliases)
        {
            // Names stay null when there is no script name, and the helper then skips name
            // registration entirely.
            List<string>? names = null;
            if (!string.IsNullOrEmpty(descriptor.ScriptName))
            {
                // The script name goes first; for "integer" with aliases "int" and "int4" the list
                // is ["integer", "int", "int4"].
                names = new List<string>(aliases.Length + 4) { descriptor.ScriptName };
                names.AddRange(aliases);
            }

            helper.AddDescriptor(descriptor, names);
        }
    }
}
