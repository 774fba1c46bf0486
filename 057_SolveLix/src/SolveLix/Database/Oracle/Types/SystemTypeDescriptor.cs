/*
 * Describes one Oracle system type: its names, its base enum member, its configuration flags, and
 * a provider that maps column dimensions to candidate data types. All flag properties are computed
 * once in the constructor from Config and never change afterwards.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Database.Oracle.Types
{
    public class SystemTypeDescriptor : ISystemTypeDescriptor
    {
        private readonly Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> _dataTypeProvider;

        /// <summary>
        /// Being internal, this constructor is called only from within its assembly, for example by
        /// SystemTypeDeclarations.
        /// </summary>
        internal SystemTypeDescriptor(string typeName, NativeTypes baseType, Func<int, byte?, sbyte?, bool, IEnumerable<Guid>> dataTypeProvider, string scriptName, SystemTypeConfigurations config)
        {
            _dataTypeProvider = dataTypeProvider;

            TypeName = typeName;
            BaseType = baseType;
            // IsDerived is fixed at false for every descriptor of this class.
            IsDerived = false;
            ScriptName = scriptName;
            Config = config;
            // Each flag is set only when all bits of its mask are present in Config. For example,
            // HasCollation | HasLength sets HasCollation and HasLength and leaves the others
            // false.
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
        /// includeSubtypes is passed to the provider as its exact flag, and the result is copied
        /// into a new array on each call.
        /// </summary>
        public Guid[] GetDataTypes(int length, byte? precision, sbyte? scale, bool includeSubtypes = true) => _dataTypeProvider(length, precision, scale, includeSubtypes).ToArray();

        public NativeTypes BaseType { get; }

        public SystemTypeConfigurations Config { get; }

        public bool IdentityAvaliable { get; }

        public bool HasLength { get; }

        public bool HasPrecision { get; }

        public bool HasScale { get; }

        public string TypeName { get; }

        public string ScriptName { get; }

        public bool HasCollation { get; }

        public bool IsLOB { get; }

        public bool IsLOBWithMax { get; }

        public bool IsVirtual { get; }

        public bool IsDerived { get; }

        public bool IsUnicode { get; }

        public override string ToString()
        {
            // Virtual types print their enum member name, and all other types print their script
            // name.
            return IsVirtual ? BaseType.ToString() : ScriptName;
        }
    }
}
