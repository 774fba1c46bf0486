/*
 * Represents one member of an enumeration: a name, an optional description and color, a constant
 * value, and a Guid that identifies it and also forms its constant text. JSON stores the value as
 * a raw object. The parent enum's hooks fill that object before writing. After reading, they
 * convert it back into a ConstantInputValue using the enum's base type, and afterwards they clear
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Data;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.DatatypeSystem.Contracts;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Types
{
    [Serializable]
    public sealed class EnumTypeValue : BaseTreeItemModel, IEnumTypeValue, ICustomJsonSerializable<EnumType>
    {
        [JsonPropertyName("guid"), JsonInclude]
        internal Guid GuidForSerialization
        {
            get { return _guid; }
            // An empty Guid from JSON is ignored, leaving the one generated at construction.
            set { if (value != Guid.Empty) { _guid = value; } }
        }

        /// <summary>
        /// Written even when null. It is kept out of binary serialization and only carries data
        /// between the hooks.
        /// </summary>
        [JsonPropertyName("value"), JsonInclude, JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        [field: NonSerialized]
        internal object ValueForSerialization { get; set; }

        [JsonPropertyName("desc"), JsonInclude]
        internal string DescriptionForSerialization
        {
            get { return !string.IsNullOrWhiteSpace(_description) ? _description : null; }
            set { _description = value; }
        }

        private ConstantInputValue _value;

        private string _description;

        private Guid _guid = Guid.NewGuid();

        private byte[] _color;

        [JsonPropertyName("color"), ByteColorJsonConverter, JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public byte[] Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Name and IsSystem are overridden only to keep them out of this type's JSON properties.
        /// </summary>
        [JsonIgnore]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [JsonIgnore]
        public string Description { get { return _description; } set { _description = value; } }

        [JsonIgnore]
        public Guid Guid { get { return _guid; } }

        [JsonIgnore]
        public override bool IsSystem
        {
            get { return base.IsSystem; }
            set { base.IsSystem = value; }
        }

        [JsonIgnore]
        public ConstantInputValue Value { get { return _value; } set { _value = value; } }



        [JsonIgnore]
        public string CodeName
        {
            get { return !string.IsNullOrEmpty(Name) ? NameNormalization.Direct(Name) : Name; }
        }



        [JsonIgnore]
        public string ConstantValue
        {
            // The Guid in N format, which is 32 hex digits without hyphens. It does not change
            // when the value is renamed or cloned.
            get { return Guid.ToString("N"); }
        }

        [JsonIgnore]
        public override List<string> FoldersForJsonSerialization => base.FoldersForJsonSerialization;



        public EnumTypeValue()
        {
        }

        private EnumTypeValue(EnumTypeValue origin) : base(origin)
        {
            // Unlike the enum, a cloned value keeps the original Guid. The color array is copied
            // so the clone does not share it.
            _guid = origin._guid;
            _description = origin._description;
            _value = origin._value;
            _color = origin._color?.ToArray();
        }

        IInputValue IEnumTypeValue.Value { get { return Value; } }


        public EnumTypeValue Clone()
        {
            return new EnumTypeValue(this);
        }

        public override string ToString()
        {
            return Name;
        }

        void ICustomJsonSerializable<EnumType>.BeforeJsonSerialization(EnumType parent)
        {
            ValueForSerialization = Value?.Value;
        }

        void ICustomJsonSerializable<EnumType>.AfterJsonDeserialization(EnumType parent, JsonSerializerOptions options)
        {
            // System status comes from the parent, and the raw value is converted to the parent's
            // base type. A null result leaves Value null.
            IsSystem = parent.IsSystem;
            var dataType = parent.BaseDataTypeForSerialization;
            var value = JsonSerializationExtensions.ConvertJsonDeserializedValue(dataType, ValueForSerialization);
            Value = value != null ? new ConstantInputValue(dataType, value) : null;
        }

        void ICustomJsonSerializable<EnumType>.CleanUp()
        {
            // Drops the raw payload once the hook cycle is done.
            ValueForSerialization = null;
        }
    }
}
