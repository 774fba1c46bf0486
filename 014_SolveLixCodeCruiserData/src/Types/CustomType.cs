/*
 * Defines a user-built composite type as a tree item. It holds a list of named, typed properties
 * and either a base data type or a struct flag, never both. JSON reading and cloning fill the raw
 * property list directly. Callers go through an AdvList wrapper that is given a callback which
 * stamps each property with a rising unique index and a name not already in use. A counter tracks
 * the last index handed out and must be rebuilt after properties are copied in. A CustomDataType
 * view of the type is created lazily and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System.Text.Json.Serialization;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Types
{
    [Serializable]
    public sealed class CustomType : BaseTreeItemModel, ICustomType
    {
        private readonly Guid _guid = Guid.NewGuid();

        private Guid? _baseDataTypeKey;

        private string _description;

        private List<CustomTypeProperty> _properties = new List<CustomTypeProperty>();

        private bool _isStruct;

        [JsonIgnore]
        public Guid Guid { get { return _guid; } }

        [JsonIgnore]
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// IsStruct and BaseDataTypeKey clear each other, so whichever is set last wins: setting
        /// IsStruct to true and then a base key leaves IsStruct false. Clearing the base key with
        /// null does not touch the flag.
        /// </summary>
        public bool IsStruct { get { return _isStruct; } set { _isStruct = value; if (_isStruct) { BaseDataTypeKey = null; } } }

        [JsonIgnore]
        public Guid? BaseDataTypeKey { get { return _baseDataTypeKey; } set { _baseDataTypeKey = value; if (value.HasValue) { _isStruct = false; } } }

        [JsonIgnore]
        public string CodeName
        {
            get { return NameNormalization.ToPascalCase(Name); }
        }

        [NonSerialized]
        private AdvList<CustomTypeProperty> _propertiesList;
        [JsonIgnore]
        public AdvList<CustomTypeProperty> Properties
        {
            // The wrapper is created on first use and is not binary-serialized, so it is rebuilt
            // over the same _properties list after deserialization.
            get { return _propertiesList ?? (_propertiesList = new AdvList<CustomTypeProperty>(_properties, AddItemPreview)); }
        }

        private int _nextPropertiesUniqueIndex;

        [NonSerialized]
        private CustomDataType _dataType;
        [JsonIgnore]
        public CustomDataType DataType
        {
            get
            {
                return _dataType ?? (_dataType = new CustomDataType(this));
            }
        }



        public CustomType()
        {
        }

        private CustomType(CustomType origin) : base(origin)
        {
            _baseDataTypeKey = origin._baseDataTypeKey;
            _description = origin._description;
            _isStruct = origin._isStruct;
            // Properties are cloned into the raw list without going through the callback, so their
            // names and indices stay as they were. The counter is then set to the highest index:
            // indices 1, 4, 2 give 4, and the next added property gets 5. The clone gets its own
            // new Guid.
            _properties.AddRange(origin._properties.Select(v => v.Clone()));
            RestoreUniquePropertyIndexCounter();
        }

        [JsonPropertyName("$datatype_base"), JsonInclude]
        internal DataTypeHandle? BaseDataTypeForSerialization
        {
            get
            {
                return BaseDataTypeKey.HasValue ? new DataTypeHandle(BaseDataTypeKey.Value, false, false) : null;
            }
            set
            {
                // This goes through BaseDataTypeKey, so a non-null handle also clears IsStruct.
                // Only the handle's Guid is kept.
                BaseDataTypeKey = value.HasValue ? value.Value.Guid : null;
            }
        }

        [JsonPropertyName("desc"), JsonInclude]
        internal string DescriptionForSerialization
        {
            get { return !string.IsNullOrWhiteSpace(_description) ? _description : null; }
            set { _description = value; }
        }

        [JsonPropertyName("fields"), ListAsObjectJsonConverter(typeof(CustomTypeProperty)), JsonInclude]
        internal List<CustomTypeProperty> FieldsForSerialization
        {
            get { return _properties.NullIfEmpty(); }
            set { Properties.AddRange(value); }
        }

        private bool AddItemPreview(CustomTypeProperty property)
        {
            property.UniqueIndex = NextUniquePropertyIndex();
            property.Name = NameHelper.GenerateUniqueName(Properties.Select(p => p.Name), property.Name);
            return true;
        }

        private int NextUniquePropertyIndex()
        {
            return ++_nextPropertiesUniqueIndex;
        }

        public void RestoreUniquePropertyIndexCounter()
        {
            // Max would throw on an empty list, hence the zero case.
            _nextPropertiesUniqueIndex = Properties.Count == 0 ? 0 : Properties.Max(p => p.UniqueIndex);
        }

        public CustomType Clone()
        {
            return new CustomType(this);
        }

        IEnumerable<IUniqueTypedMember> ITypeDefinition.PropertyMembers { get { return Properties; } }

        IReadOnlyCollection<ICustomTypeProperty> ICustomType.Values { get { return Properties; } }

        IDataType ITypeDefinition.DataType { get { return DataType; } }
    }
    
}
