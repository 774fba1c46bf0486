/*
 * Provides the abstract base for one entity field. It holds the field's unique index, display
 * name, description and Guid, while subclasses supply the field type, data type, cloning and any
 * validation rules. The three validation rules are serialized together as one ValidationRules
 * object that is written as null when empty. Static helpers let other code set the index and Guid
 * directly.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Common
{
    [Serializable]
    public abstract class EntityField : SecuredBaseTreeItemModel, IEntityField, ITraceObject, ISysObject
    {
        private int _uniqueIndex;

        private string? _displayName;
        private string? _description;

        /// <summary>
        /// A new value per instance; the copy constructor does not copy it, so a clone gets a new
        /// Guid unless SetGuid is called.
        /// </summary>
        private Guid _guid = Guid.NewGuid();

        [JsonIgnore]
        public abstract EntityFieldType FieldType { get; }

        [JsonIgnore]
        public abstract SysObjectType SysObjectType { get; }

        [JsonIgnore]
        public abstract Guid DataTypeKey { get; }

        public abstract DataTypeHandle GetDataType(IDataTypeManager manager);

        public abstract EntityField Clone();

        protected EntityField()
        {
        }

        /// <summary>
        /// Copies the unique index, display name and description; the Guid is not copied.
        /// </summary>
        protected EntityField(EntityField origin) : base(origin)
        {
            _uniqueIndex = origin._uniqueIndex;

            _displayName = origin._displayName;
            _description = origin._description;
        }

        #region Properties to Serialize

        /// <summary>
        /// Order -1 places the title ahead of properties with the default order.
        /// </summary>
        [JsonPropertyOrder(-1)]
        [JsonPropertyName("title")]
        [JsonInclude]
        internal virtual string? DisplayNameForSerialization
        {
            get => this.GetDisplayNameSerializationValue();
            set => DisplayName = value;
        }

        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string? DescriptionForSerialization
        {
            get => this.GetDescriptionSerializationValue();
            set => _description = value;
        }

        // NULL on none
        [JsonPropertyOrder(10)]
        [JsonInclude]
        internal ValidationRules Validation
        {
            get
            {
                // Built from the three virtual rule properties; the base class returns null for
                // each, so only subclasses that override them contribute rules.
                var validation = new ValidationRules { Required = RequiredValidationRule,
                    Regex = RegexValidationRule,
                    Unique = UniqueValidationRule };

                // Written as null when IsEmpty reports no rules.
                return validation.IsEmpty ? null : validation;
            }
            set
            {
                // A null value clears all three rules. The base setters discard values, so a
                // subclass must override them to keep anything.
                if (value is null)
                {
                    RequiredValidationRule = null;
                    RegexValidationRule = null;
                    UniqueValidationRule = null;
                }
                else
                {
                    RequiredValidationRule = value.Required;
                    RegexValidationRule = value.Regex;
                    UniqueValidationRule = value.Unique;
                }
            }
        }

        #endregion

        #region Not Serialized And Cached Properties

        [JsonIgnore]
        public sealed override string Name
        {
            get => base.Name;
            set
            {
                // An unchanged name returns early, so the base setter runs only for a real change.
                if (Name == value)
                {
                    return;
                }

                base.Name = value;
            }
        }

        [JsonIgnore]
        public string DisplayName
        {
            // An empty or null stored display name falls back to GetDefaultDisplayName.
            get => string.IsNullOrEmpty(_displayName) ? GetDefaultDisplayName() : _displayName;
            set => _displayName = this.HandleBeforeSetDisplayName(value);
        }

        [JsonIgnore]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        [JsonIgnore]
        public Guid Guid
        {
            get => _guid;
            set => _guid = value;
        }

        [JsonIgnore]
        public int UniqueIndex
        {
            get => _uniqueIndex;
            set => _uniqueIndex = value;
        }

        #endregion Not Serialized And Cached Properties

        /// <summary>
        /// Returns either the numeric index as text or the field name, depending on the requested
        /// type; any other enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetUniqueIndex(UniqueIndexType type) =>
            type switch
            {
                UniqueIndexType.UniqueIndx => UniqueIndex.ToString(),
                UniqueIndexType.UniqueName => Name,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };

        [JsonIgnore]
        public virtual string CodeName => !string.IsNullOrEmpty(Name) ? NameNormalization.Direct(Name) : Name;

        [JsonIgnore]
        public virtual bool HasValidation => false;

        /// <summary>
        /// The base class has no rule and ignores assignments; a subclass that supports validation
        /// overrides these together with HasValidation.
        /// </summary>
        [JsonIgnore]
        public virtual PropertyValidationRule RequiredValidationRule { get => null; set {} }

        [JsonIgnore]
        public virtual PropertyValidationRule UniqueValidationRule { get => null; set {} }

        [JsonIgnore]
        public virtual PropertyRegexValidationRule RegexValidationRule { get => null; set {} }

        SysObjectType ISysObject.Type => SysObjectType;

        #region Generational Manipulation

        public static void SetUniqueIndex(EntityField entityField, int uniqueIndex) =>
            entityField.UniqueIndex = uniqueIndex;

        /// <summary>
        /// Writes the backing field directly, replacing the Guid assigned at construction.
        /// </summary>
        public static void SetGuid(EntityField entityField, Guid guid) => entityField._guid = guid;

        #endregion
    }
}
