/*
 * Models one data entity as a set of plain and navigation properties, indexes (one of them flagged
 * as the object key), relations and database mapping settings. Index and relation lists start as
 * null and are created on first access, each through an AdvList wrapper over the same backing
 * list. JSON reads and writes go through internal ...ForSerialization properties: they write null
 * for empty lists, and on read they append into the wrappers. The copy constructor clones the
 * mapping, audit list and indexes but leaves relations out. The three JSON hooks forward to
 * indexes first and then to relations.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    /// <summary>
    /// Represents simple data element of the solution.
    /// It's presence directly has an effect on data source architecture of the solution.
    /// </summary>
    [Serializable]
    public sealed class DataObject : Entity<DataObjectProperty, PlainDataObjectProperty>, IDataObjectDatabaseMapped, ITableEntity, ICustomJsonSerializable<Module>
    {
        /// <summary>
        /// Receives the entity name from the Name setter while its own name is still null. The copy
        /// constructor gives each copy its own clone.
        /// </summary>
        private IDatabaseDataObjectSettings _databaseMapping;
        private byte[] _defaultImageColor;
        private bool _supportReporting;
        /// <summary>
        /// Each instance gets fresh GUIDs from these initializers, and SetCUDActionGuids replaces
        /// them. The copy constructor does not assign them itself.
        /// </summary>
        private Guid _guidCreateAction = Guid.NewGuid();
        private Guid _guidUpdateAction = Guid.NewGuid();
        private Guid _guidDeleteAction = Guid.NewGuid();
        private bool _hasCustomLogicOnCreate;
        private bool _hasCustomLogicOnUpdate;
        private bool _isSystem;
        /// <summary>
        /// These stay null until Indexes or Relations is first read, or until a copy or JSON read
        /// fills them.
        /// </summary>
        private List<DataObjectIndex> _indexes;
        private List<Relation> _relations;
        private List<string> _auditChildren;

        // NOTE: Not serialized - just a temporary cache for simple AdvList implementation
        [NonSerialized]
        private AdvList<Relation> _relationList;
        /// <summary>
        /// Wraps the same list instance as _indexes, so edits made through Indexes are what
        /// IndexesForSerialization writes out.
        /// </summary>
        [NonSerialized]
        private AdvList<DataObjectIndex> _indexList;

        /// <summary>
        /// Only the mapping comes in here. Every other value arrives through the properties the
        /// serializer sets afterwards.
        /// </summary>
        [JsonConstructor]
        public DataObject(IDatabaseDataObjectSettings databaseMapping)
        {
            _databaseMapping = databaseMapping;
        }

        /// <summary>
        /// base(origin) runs first, so the copy's own Properties already exist when the index
        /// cloning below looks fields up in them.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataObject(DataObject origin)
            : base(origin)
        {
            _defaultImageColor = origin._defaultImageColor;
            _supportReporting = origin._supportReporting;
            // The origin must have a non-null mapping. The copy gets its own clone, so mapping
            // changes on one object do not reach the other.
            _databaseMapping = origin._databaseMapping.Clone();
            _hasCustomLogicOnCreate = origin._hasCustomLogicOnCreate;
            _hasCustomLogicOnUpdate = origin._hasCustomLogicOnUpdate;
            _isSystem = origin._isSystem;
            // ToList gives the copy its own list, and a null list stays null.
            _auditChildren = origin._auditChildren?.ToList();
            if (origin._indexes != null)
                _indexes = origin._indexes.Select(i => i.Clone(f => (PlainDataObjectProperty)Properties.First(p => p.UniqueIndex == f.UniqueIndex))).ToList();
            if (origin._relations != null)
            {
                // Relations are not copied here, so the copy's Relations start out empty.
                Debug.Assert(HasCustomLogicOnCopy, "Relations has to be handled with smart copy method!");
            }
        }

        /// <summary>
        /// The value is kept in a local field and also pushed to the base, so both places agree.
        /// Because of WhenWritingDefault, it is written to JSON only when true.
        /// </summary>
        [JsonPropertyOrder(-2)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public override bool IsSystem
        {
            get { return _isSystem; }
            set
            {
                _isSystem = value;
                base.IsSystem = value;
            }
        }

        #region Properties

        /// <summary>
        /// Forwarded directly to database settings; undiscoverable for json
        /// </summary>
        [JsonIgnore]
        public override string Name
        {
            get => base.Name;
            // The mapping name is seeded only while it is null. For example, if Name is set to
            // "Order" and then "Orders", the mapping name stays "Order".
            set
            {
                base.Name = value;
                if (_databaseMapping != null && _databaseMapping.Name == null) _databaseMapping.Name = value;
            }
        }

        [JsonPropertyName("imgClr")]
        [ByteColorJsonConverter]
        public byte[] DefaultImageColor
        {
            // The first read of an unset color stores the default, so later reads return the same
            // array instance.
            get { return _defaultImageColor ??= ColorsHelper.GetDefaultImageColor(); }
            set { _defaultImageColor = value; }
        }

        public bool SupportReporting
        {
            get { return _supportReporting; }
            set { _supportReporting = value; }
        }

        /// <summary>
        /// Actual DB specific settings
        /// </summary>
        [JsonPropertyName("db")]
        public IDatabaseDataObjectSettings DatabaseMapping { get { return _databaseMapping; } set { _databaseMapping = value; } }

        public override bool HasCustomLogicOnCreate
        {
            get { return _hasCustomLogicOnCreate; }
            set { _hasCustomLogicOnCreate = value; }
        }

        public override bool HasCustomLogicOnUpdate
        {
            get { return _hasCustomLogicOnUpdate; }
            set { _hasCustomLogicOnUpdate = value; }
        }

        [JsonIgnore]
        public List<string> AuditChildren
        {
            // Reading never returns null: the getter creates an empty list, and the setter turns
            // null into an empty list.
            get => _auditChildren ??= new List<string>();
            set => _auditChildren = value ?? new List<string>();
        }

        IReadOnlyList<string> IDataObject.AuditChildren => AuditChildren;

        [JsonPropertyName("auditChildren")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonInclude]
        internal List<string> AuditChildrenForSerialization
        {
            // Writes null for an empty list, so WhenWritingDefault leaves the key out of the JSON.
            // The setter assigns as is, including null, which AuditChildren later replaces with an
            // empty list.
            get => _auditChildren.NullIfEmpty();
            set => _auditChildren = value;
        }

        [JsonPropertyName("fields")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(DataObjectProperty))]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        internal override List<DataObjectProperty> FieldsForSerialization { get => base.FieldsForSerialization; set => base.FieldsForSerialization = value; }

        [JsonPropertyName("indexes")]
        [JsonPropertyOrder(20)]
        [ListAsObjectJsonConverter(typeof(DataObjectIndex))]
        [JsonInclude]
        internal List<DataObjectIndex> IndexesForSerialization { get => _indexes.NullIfEmpty(); set => Indexes.AddRange(value); }

        [JsonPropertyName("relations")]
        [JsonPropertyOrder(20)]
        [ListAsObjectJsonConverter(typeof(Relation))]
        [JsonInclude]
        internal List<Relation> RelationsForSerialization { get => _relations.NullIfEmpty(); set => Relations.AddRange(value); }

        [JsonIgnore]
        public override Guid GuidCreateAction
        {
            get { return _guidCreateAction; }
            set { _guidCreateAction = value; }
        }

        [JsonIgnore]
        public override Guid GuidUpdateAction
        {
            get { return _guidUpdateAction; }
            set { _guidUpdateAction = value; }
        }

        [JsonIgnore]
        public override Guid GuidDeleteAction
        {
            get { return _guidDeleteAction; }
            set { _guidDeleteAction = value; }
        }

        /// <summary>
        /// Relations are not copied by the copy constructor; copies are completed by the
        /// relation-aware copy of the designer.
        /// </summary>
        [JsonIgnore]
        public bool HasCustomLogicOnCopy => true;

        [JsonIgnore]
        public bool HasValidation
        {
            get
            {
                // False when there are no plain properties. Navigation properties are never
                // checked.
                return Properties.OfType<PlainDataObjectProperty>().Any(p => p.HasValidation);
            }
        }

        #region kind of backward compatibility

        /// <summary>
        /// Collection of DataObject indexes, including server key.
        /// </summary>
        [JsonIgnore]
        public AdvList<DataObjectIndex> Indexes
        {
            // Creates the backing list and the wrapper together, so reading Indexes, even through
            // Key, is enough to make _indexes non-null.
            get { return _indexList ??= new AdvList<DataObjectIndex>(_indexes ??= new List<DataObjectIndex>()); }
        }

        [JsonIgnore]
        public AdvList<Relation> Relations
        {
            get
            {
                // AddNewRelation is handed to the wrapper as a callback, and _relations and the
                // wrapper share one list.
                return _relationList ??= new AdvList<Relation>(_relations ??= new List<Relation>(),
                    newRelation => AddNewRelation(newRelation));
            }
        }

        /// <summary>
        /// Points the relation's ChildEntity back at this entity. Returning true accepts the
        /// relation.
        /// </summary>
        private bool AddNewRelation(Relation newRelation)
        {
            newRelation.ChildEntity = this;
            return true;
        }

        #endregion

        /// <summary>
        /// Type of the object! Determines capabilities of the entity discovered by DatatypeSystem. 
        /// </summary>
        [JsonIgnore]
        public DataTypeClasses DataTypeClass
            => DataTypeClasses.DataObject;

        IDatabaseObjectSettings IDatabaseMapped.DatabaseMapping => DatabaseMapping;
        #endregion

        #region Implemented interfaces

        #region IDataObject

        void IDataObject.AddProperty(IDataObjectProperty property)
        {
            Properties.Add((DataObjectProperty)property);
        }

        bool IDataObject.RemoveProperty(IDataObjectProperty property)
        {
            return Properties.Remove((DataObjectProperty)property);
        }

        public void RemoveRelation(IRelation relation)
        {
            // Any other IRelation implementation, and null as well, fails the pattern match and
            // throws.
            if (relation is Relation r)
                Relations.Remove(r);
            else
                throw new ArgumentOutOfRangeException(nameof(relation));
        }

        IEnumerable<IPlainDataObjectProperty> IDataObject.GetPlainProperties()
        {
            return GetPlainProperties();
        }

        public IEnumerable<PlainDataObjectProperty> GetPlainProperties()
        {
            return Properties.OfType<PlainDataObjectProperty>();
        }

        IEnumerable<INavigationDataObjectProperty> IDataObject.GetNavigationProperties()
        {
            return GetNavigationProperties();
        }

        public IEnumerable<NavigationDataObjectProperty> GetNavigationProperties()
        {
            return Properties.OfType<NavigationDataObjectProperty>();
        }

        IReadOnlyCollection<IDataObjectProperty> IDataObject.Properties => Properties;

        IReadOnlyCollection<IDataObjectDatabaseMappedIndex> IDataObjectDatabaseMapped.Indexes => Indexes;

        /// <summary>
        /// Only relations that have a database mapping are passed to the database layer.
        /// </summary>
        IEnumerable<IRelationDatabaseMapped> IDataObjectDatabaseMapped.Relations => Relations.Where(r => r.HasDatabaseMapping);

        IEnumerable<IRelation> IDataObject.Relations => Relations;

        IEntityKey<IDataObjectProperty> IEntity<IDataObjectProperty>.Key => Key;

        protected override IEntityDataType CreateEntityDataType()
        {
            return new DataObjectDataType(this);
        }

        protected override IEntityKeyDataType CreateEntityKeyDataType()
        {
            return new DataObjectKeyDataType(this);
        }

        IEntityKey<IPlainDataObjectProperty> IDataObject.Key => Key;

        /// <summary>
        /// The only defined key of the entity - to be used in all business cases. 
        /// </summary>
        [JsonIgnore]
        public override EntityIndex<PlainDataObjectProperty> Key
        {
            // Null when no index is flagged IsObjectKey. If several are flagged, the first in list
            // order wins.
            get { return Indexes.FirstOrDefault(i => i.IsObjectKey); }
        }

        IEnumerable<IDataObjectProperty> IEntity<IDataObjectProperty>.GetFields()
        {
            return GetPlainFields();
        }

        public override IEnumerable<PlainDataObjectProperty> GetPlainFields()
        {
            return Properties.OfType<PlainDataObjectProperty>();
        }

        protected override SysObjectType SysObjectType => SysObjectType.Entity;

        /// <summary>
        /// Cast throws for any other IPlainDataObjectProperty implementation. Every field must
        /// already belong to Properties, or nothing is changed.
        /// </summary>
        void IDataObject.ChangeKey(IPlainDataObjectProperty[] keyFields)
        {
            var kFields = keyFields.Cast<PlainDataObjectProperty>().ToArray();
            if (kFields.Any(f => !Properties.Contains(f)))
                throw new ArgumentException("Unbound field used for setting entity key", "fields");

            // An existing key keeps its index object and only swaps its fields. Otherwise a new
            // index is added and flagged as the key.
            if (Key != null)
                Key.ChangeFields(kFields);
            else
            {
                AddIndex(kFields).IsObjectKey = true;
            }

            // Runs after the key change, so HasClassicId is checked against the new key.
            RestoreClassicIdName();
        }

        /// <summary>
        /// The field's database settings come from this entity's mapping, and both names start
        /// equal. The returned property is not added to Properties; the caller must add it.
        /// </summary>
        public IPlainDataObjectProperty CreatePlainProperty(string name)
        {
            var mSettings = DatabaseMapping.CreateField();
            mSettings.Name = name;
            return new PlainDataObjectProperty(mSettings)
            {
                Name = name
            };
        }

        IRelation IDataObject.CreateRelation(IDataObject childEntity)
        {
            // The relation is only created here, not added. Adding it through Relations is what
            // sets its ChildEntity to this entity.
            return new Relation(childEntity);
        }

        public IDatabaseDataObjectRelationSettings CreateRelationMapping()
        {
            return DatabaseMapping.CreateRelation();
        }

        /// <summary>
        /// Validation passes trivially for an empty array, which then yields an index with no
        /// fields. Each index gets fresh settings from the mapping.
        /// </summary>
        public DataObjectIndex AddIndex(PlainDataObjectProperty[] indexFields)
        {
            if (indexFields.Any(f => !Properties.Contains(f)))
                throw new ArgumentException("Unbound field used for creating entity index", nameof(indexFields));

            var newIndex = new DataObjectIndex(DatabaseMapping.CreateIndex(), indexFields);
            Indexes.Add(newIndex);
            return newIndex;
        }

        public void RestoreClassicIdName()
        {
            // Returns without doing anything unless HasClassicId holds. Otherwise Key is used and
            // its first field renamed.
            if (!HasClassicId)
                return;

            var field = Key.Fields[0];
            // The column name is saved before the rename and restored after it. So after this
            // method, a key field with column "ORDER_ID" is named "Id" but keeps the "ORDER_ID"
            // column, even if setting Name changes the mapping.
            var dbName = field.DatabaseMapping.Name;
            field.Name = "Id";
            field.DatabaseMapping.Name = dbName;
        }

        #endregion

        #region ITableEntity

        IEnumerable<ITableEntityField> ITableEntity.Key => Key.Fields;

        IEnumerable<ITableEntityField> ITableEntity.Fields => GetPlainFields();
        #endregion

        #region IDataSource

        IEntity IDataSource.Entity => this;

        IEntity IDataSource.PrimaryEntity => this;
        #endregion

        #region IDataObjectContainer
        IEnumerable<IDataObject> IDataObjectContainer.DataObjects => this.Yield(true);
        #endregion

        public override ResImagePackLink ResolveImagePackLink()
        {
            var resolvedImage = base.ResolveImagePackLink();
            // A non-default link from the base wins. Otherwise the link is built from CodeName.
            if (!resolvedImage.IsDefault)
                return resolvedImage;

            return new ResImagePackLink(CodeName);
        }

        #region IDomainObject

        IReadOnlyList<IEntityField> IDomainObject.GetProperties()
        {
            return Properties;
        }
        #endregion

        #endregion Implemented interfaces

        /// <summary>
        /// Because it uses the copy constructor, the clone has no relations.
        /// </summary>
        public DataObject Clone()
        {
            return new DataObject(this);
        }

        /// <summary>
        /// Gives the create, update and delete actions new identities. Previous GUIDs held by the
        /// entity are discarded.
        /// </summary>
        internal void SetCUDActionGuids()
        {
            _guidCreateAction = Guid.NewGuid();
            _guidUpdateAction = Guid.NewGuid();
            _guidDeleteAction = Guid.NewGuid();
        }


        #region json serialization hook implementations
        /// <summary>
        /// Indexes receive this entity as context, while relations receive the module. Items that
        /// do not implement the hook interface are skipped.
        /// </summary>
        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            foreach (var index in Indexes.OfType<ICustomJsonSerializable<IEntity<PlainDataObjectProperty>>>())
                index.BeforeJsonSerialization(this);

            foreach (var relation in Relations.OfType<ICustomJsonSerializable<Module>>())
                relation.BeforeJsonSerialization(context);
        }

        /// <summary>
        /// Indexes are restored before relations, with the same context split as in
        /// BeforeJsonSerialization.
        /// </summary>
        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
        {
            foreach (var index in Indexes.OfType<ICustomJsonSerializable<IEntity<PlainDataObjectProperty>>>())
                index.AfterJsonDeserialization(this, options);

            foreach (var relation in Relations.OfType<ICustomJsonSerializable<Module>>())
                relation.AfterJsonDeserialization(context, options);
        }

        /// <summary>
        /// Calls CleanUp on the same index and relation items, in the same order as the other
        /// hooks.
        /// </summary>
        void ICustomJsonSerializable<Module>.CleanUp()
        {
            foreach (var index in Indexes.OfType<ICustomJsonSerializable<IEntity<PlainDataObjectProperty>>>())
                index.CleanUp();

            foreach (var relation in Relations.OfType<ICustomJsonSerializable<Module>>())
                relation.CleanUp();
        }
        #endregion
    }
}
