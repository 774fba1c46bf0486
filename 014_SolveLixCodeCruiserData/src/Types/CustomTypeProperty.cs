/*
 * Represents one typed field of a custom type. It adds a link type, a per-type unique index and a
 * PascalCase code name to the shared typed base.
 */
using SolveLix.Common;
using System;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Types
{
    [Serializable]
    public sealed class CustomTypeProperty : TypedBase, ICustomTypeProperty
    {
        private int _uniqueIndex;

        [JsonIgnore]
        public override LinkType Type { get { return LinkType.CustomTypeProperty; } }

        [JsonIgnore]
        internal int UniqueIndex { get { return _uniqueIndex; } set { _uniqueIndex = value; } }

        public CustomTypeProperty()
        {
        }

        public CustomTypeProperty(string name, DataTypeHandle dataType)
        {
            Name = name;
            DataType = dataType;
        }

        private CustomTypeProperty(CustomTypeProperty origin)
            : base(origin)
        {
            _uniqueIndex = origin._uniqueIndex;
        }

        [JsonIgnore]
        public override string CodeName
        {
            get { return NameNormalization.ToPascalCase(Name); }
        }

        public string GetUniqueIndex(UniqueIndexType type)
        {
            // UniqueIndx returns the index as text, so 3 gives "3", and UniqueName returns the
            // Name. Any other value throws ArgumentOutOfRangeException.
            switch (type) {
                case UniqueIndexType.UniqueIndx: return UniqueIndex.ToString();
                case UniqueIndexType.UniqueName: return Name;
                default: throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public CustomTypeProperty Clone()
        {
            return new CustomTypeProperty(this);
        }
    }
}
