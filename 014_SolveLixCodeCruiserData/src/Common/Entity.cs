/*
 * Models an abstract, serializable entity made of a list of fields, display metadata, a domain
 * group and type, and create, update and delete action GUIDs. Fields are added and removed through
 * the Properties wrapper. Its callbacks give each new field the next unique index and a unique
 * name, and detach a removed field from the key. Data type objects are built lazily by subclasses
 * and kept out of serialization. The IAdditionalDbMapping implementation flattens the action GUIDs
 * and each field's own mappings into string-keyed pairs, and reads them back using the same key
 * shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Common
{
    [Serializable]
    public abstract class Entity<TField, TKeyField> : SecuredBaseTreeItemModel, IEntity<TKeyField>, IDisplayedObject,
                                        ICUDActionOwner, ISysObject, IDomainEntity, IAdditionalDbMapping
        where TField : EntityField
        where TKeyField : TField
    {
        #region Fields

        private string? _displayName;
        private string? _description;

        /// <summary>
        /// Set to a new value per instance; the copy constructor does not copy it, so a copy keeps
        /// its own Guid.
        /// </summary>
        private Guid _guid = Guid.NewGuid();

        private List<TField>? _properties;
        /// <summary>
        /// Holds the last unique index handed out. NextUniquePropertyIndex pre-increments it, so
        /// with the counter at 0 the next field gets 1.
        /// </summary>
        private int _nextPropertiesUniqueIndex;

        private ResImagePackLink? _imageLink;

        /// <summary>
        /// Exposed read-only as KeyDataTypeKey and not copied by the copy constructor, so each
        /// instance has its own value.
        /// </summary>
        private Guid _entityKeyGuid = Guid.NewGuid();

        private bool _isCached;

        /// <summary>
        /// Caches filled on first read of DataType and KeyDataType; because they are not
        /// serialized, they are rebuilt through the abstract factory methods after loading.
        /// </summary>
        [NonSerialized]
        private IEntityDataType? _dataType;

        [NonSerialized]
        private IEntityKeyDataType? _keyDataType;

        /// <summary>
        /// Lazily created wrapper over PropertiesColl; it is not serialized and is recreated on the
        /// next access to Properties.
        /// </summary>
        [NonSerialized]
        private AdvList<TField>? _propertiesAdvList;

        private IDomainEntityGroup? _domainGroup;
        private DomainEntityType _domainType;

        #endregion Fields

        #region Properties to Serialize

        [JsonPropertyOrder(8)]
        public abstract bool HasCustomLogicOnCreate { get; set; }

        [JsonPropertyOrder(8)]
        public abstract bool HasCustomLogicOnUpdate { get; set; }

        [JsonIgnore]
        public abstract Guid GuidCreateAction { get; set; }

        [JsonIgnore]
        public abstract Guid GuidUpdateAction { get; set; }

        [JsonIgnore]
        public abstract Guid GuidDeleteAction { get; set; }

        #endregion Properties to Serialize

        protected Entity()
        {
        }

        /// <summary>
        /// Copies the cached flag, display name, description and image link, and deep-copies the
        /// fields. Guid, key GUID, domain group and domain type keep the values set by field
        /// initializers.
        /// </summary>
        protected Entity(Entity<TField, TKeyField> origin) : base(origin)
        {
            _isCached = origin._isCached;

            _displayName = origin._displayName;
            _description = origin._description;

            _imageLink = origin.ImageLink;

            // Each field is cloned and cast to TField, and null clones are dropped. A null source
            // list becomes an empty list.
            _properties = origin._properties?
                            .Select(p => (TField) p.Clone())
                            .Where(p => p != null).ToList() ??
                        new List<TField>();

            // Recomputed after cloning so fields added to the copy get indices above those already
            // present.
            RestoreUniquePropertyIndexCounter();
        }

        [JsonPropertyName("title")]
        [JsonInclude]
        internal string? DisplayNameForSerialization
        {
            // The setter goes through DisplayName so HandleBeforeSetDisplayName applies, while the
            // description setter below writes the field directly.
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

        [JsonPropertyName("img")]
        public ResImagePackLink? ImageLink
        {
            get => _imageLink;
            set => _imageLink = value;
        }

        [JsonPropertyName("$domainGroup")]
        [DomainEntityGroupLinkJsonConverter]
        [JsonInclude]
        internal IDomainEntityGroup? DomainGroupForSerialization
        {
            get => _domainGroup;
            set => _domainGroup = value;
        }

        [JsonPropertyName("domainType")]
        [JsonInclude]
        internal string DomainTypeForSerialization
        {
            // The enum is written and read as a string through the DomainEntityType Serialize and
            // Deserialize extension methods.
            get => _domainType.Serialize();
            set => _domainType = DomainEntityTypeExtensions.Deserialize(value);
        }

        [JsonPropertyName("cached")]
        public bool IsCached
        {
            get => _isCached;
            set => _isCached = value;
        }

        #region Not Serialized And Cached Properties

        [JsonIgnore]
        internal virtual List<TField>? FieldsForSerialization
        {
            // The getter passes the raw list through NullIfEmpty. The setter appends through
            // Properties, the wrapper built with AddNewProperty as its add callback, rather than
            // through the raw list.
            get => _properties?.NullIfEmpty();
            set => Properties.AddRange(value!);
        }

        [JsonIgnore]
        public AdvList<TField> Properties => _propertiesAdvList ??= new AdvList<TField>(PropertiesColl,
            AddNewProperty,
            RemovePropertyPreview);

        [JsonIgnore]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        [JsonIgnore]
        public string DisplayName
        {
            // Falls back to Name when no display name is stored; for example, with _displayName
            // empty and Name "Order", the result is "Order".
            get => !string.IsNullOrEmpty(_displayName) ? _displayName : Name;
            set => _displayName = this.HandleBeforeSetDisplayName(value);
        }

        [JsonIgnore]
        public Guid Guid
        {
            get => _guid;
            set => _guid = value;
        }

        [JsonIgnore]
        public Guid KeyDataTypeKey => _entityKeyGuid;

        SysObjectType ISysObject.Type => SysObjectType;

        [JsonIgnore]
        protected abstract SysObjectType SysObjectType { get; }

        [JsonIgnore]
        public string CodeName => Name.ToPascalCase();

        /// <summary>
        /// True only when the key has fields and reports IsClassic; a null key gives false.
        /// </summary>
        [JsonIgnore]
        public virtual bool HasClassicId => HasKey && (Key?.IsClassic ?? false);

        /// <summary>
        /// A null Key makes the lifted comparison false, so only a key with two or more fields
        /// counts.
        /// </summary>
        [JsonIgnore]
        public bool HasMultiKey => HasKey && Key?.Count > 1;

        /// <summary>
        /// Checks the fields returned by GetPlainFields, whereas IsFileContainer below checks the
        /// Properties list.
        /// </summary>
        [JsonIgnore]
        public bool HasFileLinks => GetPlainFields().Any(f => f.DataTypeKey == DataTypeGuids.FileLink);

        [JsonIgnore]
        public bool HasKey => Key is {Count: > 0};

        [JsonIgnore]
        public abstract EntityIndex<TKeyField>? Key { get; }

        [JsonIgnore]
        public IEntityDataType DataType => _dataType ??= CreateEntityDataType();

        [JsonIgnore]
        public IEntityKeyDataType KeyDataType => _keyDataType ??= CreateEntityKeyDataType();

        [JsonIgnore]
        internal List<TField> PropertiesColl
        {
            get => _properties ??= new List<TField>();
            set => _properties = value;
        }

        #endregion Not Serialized And Cached Properties

        [JsonIgnore]
        public bool IsFileContainer => Properties.Any(p => p.DataTypeKey == DataTypeGuids.FileLink);

        /// <summary>
        /// Key names for the action GUIDs, plus the prefix that wraps a field name to form its
        /// mapping group.
        /// </summary>
        private static class DbMappings
        {
            public const string GuidCreateAction = "crtActn";
            public const string GuidUpdateAction = "updActn";
            public const string GuidDeleteAction = "delActn";

            public const string PropertiesPrefix = ".";
        }

        /// <summary>
        /// For example, a field named "Price" gives ".Price.".
        /// </summary>
        private static string GetPropertyMappingGroup(TField property) =>
            DbMappings.PropertiesPrefix + property.Name + DbMappings.PropertiesPrefix;

        /// <summary>
        /// Emits the three action GUIDs first, then each field's own mappings prefixed with its
        /// group. Fields are ordered by name so the output order is stable. The set compares keys
        /// ignoring case, so for a repeated key only the first pair is returned.
        /// </summary>
        IEnumerable<KeyValuePair<string, Guid>> IAdditionalDbMapping.GetAdditionalDbMappings()
        {
            var seenKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            var entityMappings = new[]
            {
                new KeyValuePair<string, Guid>(DbMappings.GuidCreateAction, GuidCreateAction),
                new KeyValuePair<string, Guid>(DbMappings.GuidUpdateAction, GuidUpdateAction),
                new KeyValuePair<string, Guid>(DbMappings.GuidDeleteAction, GuidDeleteAction)
            };
            foreach (var mapping in entityMappings)
            {
                if (seenKeys.Add(mapping.Key))
                {
                    yield return mapping;
                }
            }

            foreach (var (property, mapping) in Properties.OrderBy(p => p.Name)
                         .SelectMany(p => p.GetDbMappings(), (p, m) => (p, m)))
            {
                // CombinePath joins the group, such as ".Price.", with the field's mapping key.
                var key = GetPropertyMappingGroup(property).CombinePath(mapping.Key);
                if (!seenKeys.Add(key))
                {
                    continue;
                }

                yield return new KeyValuePair<string, Guid>(key, mapping.Value);
            }
        }

        /// <summary>
        /// Reverses GetAdditionalDbMappings using the same key names. Action GUIDs are read through
        /// GetDbMappingOrNewGuid. Each current field receives only the pairs found under its
        /// ".Name." group, so renaming a field changes which stored pairs it picks up.
        /// </summary>
        void IAdditionalDbMapping.SetAdditionalDbMappings(List<KeyValuePair<string, Guid>> mappings)
        {
            GuidCreateAction = mappings.GetDbMappingOrNewGuid(DbMappings.GuidCreateAction);
            GuidUpdateAction = mappings.GetDbMappingOrNewGuid(DbMappings.GuidUpdateAction);
            GuidDeleteAction = mappings.GetDbMappingOrNewGuid(DbMappings.GuidDeleteAction);

            foreach (var property in Properties)
            {
                var group = GetPropertyMappingGroup(property);
                var propertyMappings = mappings.GetGroupedMappings(group);
                property.SetDbMappings(propertyMappings);
            }
        }

        #region IEntity or Alike Interfaces have a weird signature based on generics with returns and params.
        // These Explicit Interface Implementations provide a way to use them with the brief signatures.

        IEntityKey<TKeyField>? IEntity<TKeyField>.Key => Key;
        IEntityKey? IEntity.Key => Key;

        IEnumerable<TKeyField> IEntity<TKeyField>.GetFields() => GetPlainFields();
        IEnumerable<IEntityField> IEntity.Fields => GetPlainFields();

        #endregion

        /// <summary>
        /// Grants this object create, read, update and delete permissions.
        /// </summary>
        protected internal override Security.SecurityObject CreateSecurityObject() =>
            new(Contracts.Security.SecurityPermission.Create, Contracts.Security.SecurityPermission.Read,
                Contracts.Security.SecurityPermission.Update, Contracts.Security.SecurityPermission.Delete);

        #region Safeties

        /// <summary>
        /// Shares its backing field with DomainGroupForSerialization, so the serialized value
        /// tracks this property unless an override stores elsewhere.
        /// </summary>
        [JsonIgnore]
        public virtual IDomainEntityGroup? DomainGroup { get => _domainGroup; set => _domainGroup = value; }

        [JsonIgnore]
        public virtual DomainEntityType DomainType { get => _domainType; set => _domainType = value; }

        #endregion

        #region Abstract Extensions

        public abstract IEnumerable<TKeyField> GetPlainFields();

        protected abstract IEntityDataType CreateEntityDataType();
        protected abstract IEntityKeyDataType CreateEntityKeyDataType();

        #endregion

        #region ITypeDefinition Mapping 

        IEnumerable<IUniqueTypedMember> ITypeDefinition.PropertyMembers => GetPlainFields();

        bool IEntity.HasCustomLogicOnCreate => HasCustomLogicOnCreate;

        bool IEntity.HasCustomLogicOnUpdate => HasCustomLogicOnUpdate;

        IDataType ITypeDefinition.DataType => DataType;

        #endregion

        public IEnumerable<IDomainEntityField> GetDomainFields() => GetPlainFields().OfType<IDomainEntityField>();

        /// <summary>
        /// Add hook: assigns the next unique index, then renames the field against the names
        /// currently in Properties. Returning true accepts the add.
        /// </summary>
        private bool AddNewProperty(TField property)
        {
            property.UniqueIndex = NextUniquePropertyIndex();

            property.Name = NameHelper.GenerateUniqueName(Properties.Select(p => p.Name),
                property.Name);
            return true;
        }

        protected virtual bool RemovePropertyPreview(TField property)
        {
            // When a removed field is part of the key, Key.Fields is replaced by a copy without
            // it, so the key keeps no reference to a field that has left the entity.
            if (Key != null && property is TKeyField keyField && Key.Fields.Contains(keyField))
            {
                Key.Fields = Key.Fields.Except([keyField]).ToArray();
            }

            // Removal is always allowed; the hook only cleans up the key.
            return true;
        }

        public virtual ResImagePackLink? ResolveImagePackLink() => ImageLink;

        private int NextUniquePropertyIndex() => ++_nextPropertiesUniqueIndex;

        public void RestoreUniquePropertyIndexCounter()
        {
            // Sets the counter to the highest UniqueIndex among GetPlainFields, or 0 when there
            // are none. For example, fields with indices 1, 4 and 2 set it to 4, so the next added
            // field gets 5.
            _nextPropertiesUniqueIndex = GetPlainFields().Any()
                                             ? GetPlainFields().Max(p => p.UniqueIndex)
                                             : 0;
        }

        /// <summary>
        /// Consumes an index: each call advances the entity's counter.
        /// </summary>
        public static int GetUniqueIndex(Entity<TField, TKeyField> entity) => entity.NextUniquePropertyIndex();
    }
}
