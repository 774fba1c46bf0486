/*
 * Plain, value-holding property of a data object, backed by a database field mapping. Assigning
 * the mapping seeds the name, code default and required rule from the column. The data type comes
 * from that mapping unless a special data type overrides it. Validation rules are created lazily
 * so their getters never return null, and several internal members exist only to shape the JSON
 * form of the override, the domain type and the hidden flag. Clone copies settings through a
 * private constructor but leaves validation rules behind.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    [Serializable]
    public sealed class PlainDataObjectProperty : DataObjectProperty,
        IPlainDataObjectPropertyDatabaseMapped, ITableEntityField
    {
        private IDatabaseFieldSettings _databaseMapping;
        private string _codeDefault;
        private IFileStorage _fileStorage;
        private string _fileStorageFileSystemDirectoryPostfix;
        private ValueFormatting _formatting;
        private PropertyValidationRule _requiredValidationRule;
        private PropertyValidationRule _uniqueValidationRule;
        private PropertyRegexValidationRule _regexValidationRule;
        private Guid? _specialDataType;

        [JsonConstructor]
        internal PlainDataObjectProperty() : base()
        { }
        public PlainDataObjectProperty(IDatabaseFieldSettings databaseMapping) : base()
        {
            // Goes through the DatabaseMapping setter so name, code default and required rule are
            // derived from the field.
            DatabaseMapping = databaseMapping;
        }

        /// <summary>
        /// Used only by Clone. The copy's rule fields start as null, so its rule getters build new
        /// rule objects on first read.
        /// </summary>
        private PlainDataObjectProperty(PlainDataObjectProperty origin) : base(origin)
        {
            // The mapping gets its own Clone, while formatting and file storage references are
            // shared with the origin.
            _databaseMapping = origin._databaseMapping?.Clone();
            _formatting = origin._formatting;
            _fileStorage = origin._fileStorage;
            _fileStorageFileSystemDirectoryPostfix = origin._fileStorageFileSystemDirectoryPostfix;
            _codeDefault = origin._codeDefault;
            _specialDataType = origin._specialDataType;
            // Validation rules are not copied here.
            Audit = origin.Audit;
            DomainType = origin.DomainType;
            DomainGroup = origin.DomainGroup;
            DomainHiddenOnScreen = origin.DomainHiddenOnScreen;
        }

        [JsonPropertyName("$datatype_override"), JsonInclude]
        internal DataTypeHandle? SpecialDataTypeForSerialization
        {
            // Written as "$datatype_override" only when an override exists, with both handle flags
            // false. On reading, just the Guid is kept, so a null handle clears the override.
            get { return SpecialDataType != null ? new DataTypeHandle(SpecialDataType.Value, false, false) : null; }
            set { SpecialDataType = value?.Guid; }
        }

        [JsonPropertyName("db")]
        public IDatabaseFieldSettings DatabaseMapping
        {
            get { return _databaseMapping; }
            set
            {
                _databaseMapping = value;
                // A null mapping is stored but leaves Name, CodeDefault and the required rule as
                // they were.
                if (_databaseMapping == null)
                    return;
                // An existing Name wins; only an empty one is derived from the column name.
                if (string.IsNullOrEmpty(Name))
                    Name = _databaseMapping.Name.ToPascalCase();
                // Each assignment overwrites CodeDefault and the required flag, so custom values
                // must be set after the mapping. A non-nullable column enables the required rule.
                CodeDefault = _databaseMapping.GetCodeDefault();
                RequiredValidationRule.IsEnabled = !_databaseMapping.Nullable;
            }
        }

        [JsonPropertyName("$domainGroup"), DomainFieldGroupLinkJsonConverter]
        public IDomainFieldGroup DomainGroup { get; set; }

        [JsonPropertyName("domainType"), JsonInclude]
        internal string DomainTypeForSerialization
        {
            get { return DomainType.Serialize();  }
            // Stored as a string under "domainType" through the Serialize and Deserialize
            // extensions of DomainFieldType.
            set { DomainType = DomainFieldTypeExtensions.Deserialize(value); }
        }

        [JsonPropertyName("domainHiddenOnScreen"), JsonInclude]
        internal bool? DomainHiddenOnScreenForSerialization
        {
            get { return DomainHiddenOnScreen; }
            // A missing or null JSON value becomes false.
            set { DomainHiddenOnScreen = value.GetValueOrDefault(); }
        }

        [JsonPropertyName("$format"), ValueFormattingLinkJsonConverter]
        public ValueFormatting Formatting
        {
            get { return _formatting; }
            set { _formatting = value; }
        }

        [JsonPropertyName("$filestorage"), FileStorageLinkJsonConverter]
        public IFileStorage FileStorage
        {
            get { return _fileStorage; }
            set
            {
                _fileStorage = value;
            }
        }

        public string FileStorageDirectoryPostfix { get { return _fileStorageFileSystemDirectoryPostfix; } set { _fileStorageFileSystemDirectoryPostfix = value; } }

        public string CodeDefault { get { return _codeDefault; } set { _codeDefault = value; } }
        
        [JsonIgnore]
        public override DataObjectPropertyType Type { get { return DataObjectPropertyType.Plain; } }
        [JsonIgnore]
        public override EntityFieldType FieldType { get { return EntityFieldType.Plain; } }

        [JsonIgnore]
        public Guid? SpecialDataType
        {
            get { return _specialDataType; }
            set { _specialDataType = value; }
        }

        [JsonIgnore]
        public override Guid DataTypeKey
        {
            // The override Guid wins. Otherwise this uses the first mapped handle's Guid, and
            // FirstOrDefault falls back to a default handle if the mapping reports no types.
            get { return SpecialDataType ?? GetDataTypeFromDatabaseFields().FirstOrDefault().Guid; }
        }

        IValueFormatting ISupportValueFormatting.Formatting
        {
            get { return Formatting; }
            // The cast throws InvalidCastException for any IValueFormatting that isn't a
            // ValueFormatting; null passes through.
            set { Formatting = (ValueFormatting)value; }
        }
        [JsonIgnore]
        public bool AllowZeroOrOneChildSide { get { return DatabaseMapping?.Nullable == true; } }

        IDatabaseObjectSettings SolveLix.CodeCruiser.Data.Contracts.Database.IDatabaseMapped.DatabaseMapping { get { return this.DatabaseMapping; } }
        string ITableEntityField.ColumnName { get { return DatabaseMapping?.Name; } }

        SysObjectType ISysObject.Type { get { return SysObjectType.EntityField; } }

        [JsonIgnore]
        public override bool HasValidation
        {
            // Reading this creates any missing rule objects through the lazy getters below.
            get { return RequiredValidationRule.IsEnabled || RegexValidationRule.IsEnabled || UniqueValidationRule.IsEnabled; }
        }
        [JsonIgnore]
        public override PropertyValidationRule RequiredValidationRule
        {
            // Never returns null: after setting null, the next read creates a fresh rule.
            get { return _requiredValidationRule ?? (_requiredValidationRule = new PropertyValidationRule()); }
            set { _requiredValidationRule = value; }
        }
        [JsonIgnore]
        public override PropertyValidationRule UniqueValidationRule
        {
            get { return _uniqueValidationRule ?? (_uniqueValidationRule = new PropertyValidationRule()); }
            set { _uniqueValidationRule = value; }
        }
        [JsonIgnore]
        public override PropertyRegexValidationRule RegexValidationRule
        {
            get { return _regexValidationRule ?? (_regexValidationRule = new PropertyRegexValidationRule()); }
            set { _regexValidationRule = value; }
        }
        [JsonIgnore]
        public DomainFieldType DomainType { get; set; }
        [JsonIgnore]
        public bool DomainHiddenOnScreen { get; set; }

        [JsonPropertyName("audit"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Audit { get; set; }

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            // First throws if the mapping reports an empty array; without a mapping the result is
            // DataTypeHandle.Empty. An override swaps in the special type but keeps the mapped
            // handle's collection and nullable flags.
            var type = GetDataTypeFromDatabaseFields().First();
            return SpecialDataType != null
                ? manager.GetHandle(SpecialDataType.Value, type.IsCollection, type.IsNullable)
                : type;
        }

        public DataTypeHandle[] GetDataTypeFromDatabaseFields()
        {
            // Without a mapping, returns a one-element array holding DataTypeHandle.Empty, so
            // callers using First don't hit an empty sequence.
            return DatabaseMapping?.GetDataTypes() ?? new[] { DataTypeHandle.Empty };
        }

        protected internal override SecurityObject CreateSecurityObject()
        {
            // List and Read are both flagged with SetParent, whereas navigation properties mark
            // List private.
            return new SecurityObject(SecurityPermission.List, SecurityPermission.Read)
                .SetParent(SecurityPermission.List, true)
                .SetParent(SecurityPermission.Read, true);
        }

        public override EntityField Clone() { return new PlainDataObjectProperty(this); }
        /// <summary>
        /// Swaps the mapping without the setter's side effects, so Name, CodeDefault and the
        /// required rule keep their values.
        /// </summary>
        internal void ResetDatabaseField(IDatabaseFieldSettings field) { _databaseMapping = field; }

        public IValueFormatting GetFormat(IValueFormattingManager manager)
        {
            // An explicit Formatting wins. Otherwise the manager supplies one for the first mapped
            // data type, which is Empty when no mapping exists.
            return this.Formatting ?? manager.GetFormat(GetDataTypeFromDatabaseFields().First());
        }
    }
}
