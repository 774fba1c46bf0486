/*
 * Holds an immutable description of one PostgreSQL type. The constructor decodes the Config flag
 * set into individual boolean properties once, so readers test a property instead of masking bits.
 * GetDataTypes defers to the provider given at construction, which decides which data-type GUIDs
 * fit a given length, precision and scale. The constructor is internal, so descriptors are built
 * from this assembly only.
 */
using SolveLix.Database.PostgreSQL.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Database.PostgreSQL.Types
{
    public class SystemTypeDescriptor
        : ISystemTypeDescriptor
    {
        private readonly Func<int, byte?, sbyte?, IEnumerable<Guid>> _dataTypeProvider;

        internal SystemTypeDescriptor(string typeName, NativeTypes baseType, Func<int, byte?, sbyte?, IEnumerable<Guid>> dataTypeProvider, string scriptName, SystemTypeConfigurations config)
        {
            _dataTypeProvider = dataTypeProvider;
            TypeName = typeName;
            BaseType = baseType;
            // Fixed at false, so the helper indexes every descriptor by its BaseType.
            IsDerived = false;
            ScriptName = scriptName;
            Config = config;
            // Each flag is tested by masking and comparing with the flag itself; Config
            // HasPrecision | HasScale | IdentityAvaliable sets those three properties true and
            // every other flag false.
            IdentityAvaliable = (Config & SystemTypeConfigurations.IdentityAvaliable) == SystemTypeConfigurations.IdentityAvaliable;
            HasLength = (Config & SystemTypeConfigurations.HasLength) == SystemTypeConfigurations.HasLength;
            HasPrecision = (Config & SystemTypeConfigurations.HasPrecision) == SystemTypeConfigurations.HasPrecision;
            HasScale = (Config & SystemTypeConfigurations.HasScale) == SystemTypeConfigurations.HasScale;
            HasCollation = (Config & SystemTypeConfigurations.HasCollation) == SystemTypeConfigurations.HasCollation;
            IsLOB = (Config & SystemTypeConfigurations.IsLOB) == SystemTypeConfigurations.IsLOB;
            IsLOBWithMax = (Config & SystemTypeConfigurations.IsLOBWithMax) == SystemTypeConfigurations.IsLOBWithMax;
            IsVirtual = (Config & SystemTypeConfigurations.IsVirtual) == SystemTypeConfigurations.IsVirtual;
            IsUnicode = (Config & SystemTypeConfigurations.IsUnicode) == SystemTypeConfigurations.IsUnicode;
        }

        /// <summary>
        /// Arguments are passed straight to the provider, and each call returns a new array of its
        /// result.
        /// </summary>
        public Guid[] GetDataTypes(int length, byte? precision, sbyte? scale)
        {
            return _dataTypeProvider.Invoke(length, precision, scale).ToArray();
        }

        public NativeTypes BaseType { get; }
        public SystemTypeConfigurations Config { get; }
        public bool IdentityAvaliable { get; }
        public bool HasLength { get; }
        public bool HasPrecision { get; }
        public bool HasScale { get; }
        public string TypeName { get; }
        public string? ScriptName { get; }
        public bool HasCollation { get; }
        public bool IsLOB { get; }
        public bool IsLOBWithMax { get; }
        public bool IsVirtual { get; }
        public bool IsDerived { get; }
        public bool IsUnicode { get; }
        /// <summary>
        /// Virtual types report the enum name of their base type; others report the script name.
        /// </summary>
        public override string ToString()
        {
            return IsVirtual ? BaseType.ToString() : ScriptName;
        }
    }
}
