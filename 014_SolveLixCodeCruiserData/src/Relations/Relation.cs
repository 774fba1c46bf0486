/*
 * Models a foreign key between two entities and carries it through JSON by name rather than by
 * reference. Before writing, BeforeJsonSerialization copies the parent, the field pairs and the
 * two navigation properties into name-only properties. After the whole module is read,
 * AfterJsonDeserialization looks those names up again through the Module context and binds the
 * navigation properties back to this relation. CleanUp then clears the name-only copies.
 * ChildEntity is not written, so it must be set before the read-back hook runs, or the child
 * fields and the navigation to the parent resolve to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.Data;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Relations
{
    /// <summary>
    /// Foreign key from a child entity (which owns the relation) to a parent entity. Written with
    /// the child; the parent, the field pairs and the navigation fields are stored by name.
    /// </summary>
    [Serializable]
    public sealed class Relation : BaseTreeItemModel, IRelationDatabaseMapped, ICustomJsonSerializable<Module>
    {
        /// <summary>
        /// Read-only, so Fields and the interface view always share this one list; callers add and
        /// remove pairs on it directly.
        /// </summary>
        private readonly List<RelationField> _fields = [];

        /// <summary>
        /// Used by the JSON reader; ChildEntity is left for the owner to set, and DatabaseMapping
        /// comes only from the "db" property.
        /// </summary>
        [JsonConstructor]
        internal Relation()
        {
        }

        /// <summary>
        /// A child with a database mapping gives the relation its database settings.
        /// </summary>
        public Relation(IDataObject childEntity)
        {
            ChildEntity = childEntity;
            // Null when the child is not database mapped or has no mapping, which also makes
            // HasDatabaseMapping false.
            DatabaseMapping = (childEntity as IDataObjectDatabaseMapped)?.DatabaseMapping?.CreateRelation();
        }

        [JsonIgnore]
        public IDataObject ParentEntity { get; set; }

        [JsonIgnore]
        public IDataObject ChildEntity { get; set; }

        [JsonPropertyName("type")]
        public RelationType Type { get; set; }

        /// <summary>
        /// False is the default, so an ordinary relation omits this key; the same holds for
        /// zeroOrOneChild below.
        /// </summary>
        [JsonPropertyName("virtual")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IsVirtual { get; set; }

        [JsonPropertyName("zeroOrOneChild")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool AllowZeroOrOneChildSide { get; set; }

        [JsonPropertyName("db")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public IDatabaseDataObjectRelationSettings DatabaseMapping { get; set; }

        [JsonIgnore]
        public bool HasDatabaseMapping => DatabaseMapping != null;

        [JsonIgnore]
        public List<RelationField> Fields => _fields;

        [JsonIgnore]
        public NavigationDataObjectProperty NavigationToParentProperty { get; set; }

        [JsonIgnore]
        public NavigationDataObjectProperty NavigationToChildProperty { get; set; }

        /// <summary>
        /// Order -1 writes the parent name ahead of the other properties; it holds a value only
        /// between a hook and CleanUp.
        /// </summary>
        [JsonPropertyName("$parent")]
        [JsonPropertyOrder(-1)]
        [JsonInclude]
        [field: NonSerialized]
        internal string ParentForSerialization { get; set; }

        [JsonPropertyName("$fields")]
        [JsonPropertyOrder(10)]
        [JsonInclude]
        [field: NonSerialized]
        internal object FieldsForSerialization { get; set; }

        [JsonPropertyName("$navToParent")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [field: NonSerialized]
        internal string NavigationToParentForSerialization { get; set; }

        [JsonPropertyName("$navToChild")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [field: NonSerialized]
        internal string NavigationToChildForSerialization { get; set; }

        IReadOnlyCollection<IRelationField> IRelation.Fields => _fields;

        INavigationDataObjectProperty IRelation.NavigationToParentProperty => NavigationToParentProperty;

        INavigationDataObjectProperty IRelation.NavigationToChildProperty => NavigationToChildProperty;

        IDataObjectDatabaseMapped IRelationDatabaseMapped.ParentEntity => ParentEntity as IDataObjectDatabaseMapped;

        IDataObjectDatabaseMapped IRelationDatabaseMapped.ChildEntity => ChildEntity as IDataObjectDatabaseMapped;

        IDatabaseObjectSettings Contracts.Database.IDatabaseMapped.DatabaseMapping => DatabaseMapping;

        /// <summary>
        /// The argument must be a RelationField; any other IRelationField implementation throws
        /// InvalidCastException at the cast.
        /// </summary>
        public void RemoveField(IRelationField relationField) => _fields.Remove((RelationField)relationField);

        public override string ToString() => $"{ChildEntity?.Name}->{ParentEntity?.Name}";

        /// <summary>
        /// Prefers the relation's own name, then the resolved parent's name, then the raw parent
        /// name read from JSON, which still gives a key before AfterJsonDeserialization resolves
        /// the parent; an unnamed relation to Order is keyed "Order".
        /// </summary>
        protected override string GetItemKeyInternal() => Name ?? ParentEntity?.Name ?? ParentForSerialization;

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            ParentForSerialization = ParentEntity?.Name;
            FieldsForSerialization = _fields.SerializeRelationFields();
            NavigationToParentForSerialization = NavigationToParentProperty?.Name;
            NavigationToChildForSerialization = NavigationToChildProperty?.Name;
        }

        /// <summary>
        /// Runs when every entity of the module has been read, so the parent resolves by name.
        /// Unknown field names resolve to null.
        /// </summary>
        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
        {
            // Matches by exact name over all data objects of the module; the first match wins, and
            // an unknown name leaves ParentEntity null.
            ParentEntity = context.GetAllDataObjects().FirstOrDefault(o => o.Name == ParentForSerialization);
            // Parent fields are looked up among the parent's plain properties and child fields
            // among the child's; when either entity is null, that side of each pair becomes null.
            _fields.DeserializeFields<RelationField, IPlainDataObjectProperty>(FieldsForSerialization,
                name => ParentEntity?.GetPlainProperties().FirstOrDefault(f => f.Name == name),
                name => ChildEntity?.GetPlainProperties().FirstOrDefault(f => f.Name == name));
            // The navigation to the parent lives on the child and the navigation to the child
            // lives on the parent, hence the crossed owners.
            NavigationToParentProperty = Bind(ChildEntity, NavigationToParentForSerialization);
            NavigationToChildProperty = Bind(ParentEntity, NavigationToChildForSerialization);
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
            ParentForSerialization = null;
            FieldsForSerialization = null;
            NavigationToParentForSerialization = null;
            NavigationToChildForSerialization = null;
        }

        private NavigationDataObjectProperty Bind(IDataObject owner, string name)
        {
            // A missing name means no navigation was written, so nothing is bound.
            if (name == null)
                return null;
            var property = owner?.Properties.OfType<NavigationDataObjectProperty>().FirstOrDefault(p => p.Name == name);
            // Back-links the found navigation property to this relation; nothing is set when no
            // property of that name exists on the owner.
            if (property != null)
                property.Relation = this;
            return property;
        }
    }

    /// <summary>
    /// One pair of the foreign key: the parent key field and the child field that refers to it.
    /// </summary>
    [Serializable]
    public sealed class RelationField : IRelationField, ISerializationRelationField<IPlainDataObjectProperty>
    {
        public IPlainDataObjectProperty ParentField { get; set; }

        public IPlainDataObjectProperty ChildField { get; set; }
    }
}
