/*
 * Defines an enumeration type as a tree item. It has a base data type that defaults to int, a
 * description, and an ordered list of values with no property members. JSON writes the base type,
 * writes the description only when it has visible text, and writes the values last. The
 * ICustomJsonSerializable hooks take a Module context and pass this enum on to each value, so the
 * values can convert their raw stored payloads using the enum's base type. CleanUp then drops
 * those payloads. A cloned enum gets a new Guid but deep-copies its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Types
{
    [Serializable]
    public sealed class EnumType : BaseTreeItemModel, IEnumType, ICustomJsonSerializable<Module>
    {
        private readonly Guid _guid = Guid.NewGuid();

        private string _description;

        private readonly List<EnumTypeValue> _values = new List<EnumTypeValue>();

        private Guid _baseDataTypeKey = DataTypeGuids.Int;

        [JsonPropertyName("$datatype_base"), JsonInclude]
        internal DataTypeHandle BaseDataTypeForSerialization
        {
            // The two false flags are fixed. The setter keeps only the handle's Guid, so flags
            // read from JSON are dropped.
            get { return new DataTypeHandle(BaseDataTypeKey, false, false); }
            set { BaseDataTypeKey = value.Guid; }
        }

        [JsonPropertyName("desc"), JsonInclude]
        internal string DescriptionForSerialization
        {
            // Whitespace-only descriptions are written as null, so they come back as null rather
            // than as blanks.
            get { return !string.IsNullOrWhiteSpace(_description) ? _description : null; }
            set { _description = value; }
        }

        /// <summary>
        /// Order 20 places the values after properties with the default order when writing.
        /// </summary>
        [JsonPropertyName("values"), ListAsObjectJsonConverter(typeof(EnumTypeValue)), JsonInclude, JsonPropertyOrder(20)]
        internal List<EnumTypeValue> ValuesForSerialization
        {
            get { return _values.NullIfEmpty(); }
            set { Values.AddRange(value); }
        }

        [JsonIgnore]
        public Guid Guid { get { return _guid; } }

        [JsonIgnore]
        public string Description { get { return _description; } set { _description = value; } }

        [JsonIgnore]
        public Guid BaseDataTypeKey { get { return _baseDataTypeKey; } set { _baseDataTypeKey = value; } }

        IEnumerable<IUniqueTypedMember> ITypeDefinition.PropertyMembers
        {
            get { return Array.Empty<IUniqueTypedMember>(); }
        }

        [NonSerialized]
        private AdvList<EnumTypeValue> _valuesList;
        [JsonIgnore]
        public AdvList<EnumTypeValue> Values
        {
            get { return _valuesList ?? (_valuesList = new AdvList<EnumTypeValue>(_values)); }
        }

        [JsonIgnore]
        public string CodeName
        {
            // Null or empty names are returned unchanged instead of being normalized.
            get { return !string.IsNullOrEmpty(Name) ? NameNormalization.Direct(Name) : Name; }
        }

        IReadOnlyCollection<IEnumTypeValue> IEnumType.Values
        {
            get { return Values; }
        }

        [NonSerialized]
        private EnumDataType _dataType;
        [JsonIgnore]
        public EnumDataType DataType
        {
            get
            {
                return _dataType ?? (_dataType = new EnumDataType(this));
            }
        }

        [JsonConstructor]
        public EnumType()
        {
        }

        private EnumType(EnumType origin) : base(origin)
        {
            _baseDataTypeKey = origin._baseDataTypeKey;
            _description = origin._description;
            _values.AddRange(origin._values.Select(v => v.Clone()));
        }

        [JsonIgnore]
        public override List<string> FoldersForJsonSerialization => base.FoldersForJsonSerialization;

        IDataType ITypeDefinition.DataType { get { return DataType; } }

        public bool IsConstantCollection(IDataTypeManager manager)
        {
            // Always true, whatever the manager holds.
            return true;
        }

        public EnumType Clone()
        {
            return new EnumType(this);
        }

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            // Only values that implement the EnumType hook are visited. Each one copies its Value
            // into its raw serialized slot.
            foreach (var value in Values.OfType<ICustomJsonSerializable<EnumType>>()) {
                value.BeforeJsonSerialization(this);
            }
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
        {
            // Values read their base type from this enum, so this must run after the enum's own
            // base type has been set.
            foreach (var value in Values.OfType<ICustomJsonSerializable<EnumType>>()) {
                value.AfterJsonDeserialization(this, options);
            }
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
            foreach (var value in Values.OfType<ICustomJsonSerializable<EnumType>>()) {
                value.CleanUp();
            }
        }
    }
}
