/*
 * Stores a link between two block regions on a screen, Child and Parent, together with pairs of
 * entity fields that connect them. Before JSON serialization, the regions and fields are reduced
 * to names in helper properties. After deserialization, those names are looked up again on the
 * owning screen's block regions and their fields, and CleanUp clears the helpers. Cloning copies
 * the field pairs into a new list and maps both regions through the clone context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public sealed class ScreenBlockRelation : BaseTreeItemModel, ICustomJsonSerializable<ScreenJsonSerializationContext>
    {
        private BlockRegion _from;
        private BlockRegion _to;
        private readonly List<ScreenBlockRelationField> _fields;

        public ScreenBlockRelation()
        {
            _fields = [];
        }

        /// <summary>
        /// The regions are mapped through the clone context, and each field pair is copied, so the
        /// new relation owns a separate list while its pairs still point at the same IEntityField
        /// objects.
        /// </summary>
        public ScreenBlockRelation(ScreenBlockRelation origin, ICloneContext cloneContext)
            : base(origin)
        {
            Child = cloneContext.GetCloneItem(origin.Child, true);
            Parent = cloneContext.GetCloneItem(origin.Parent, true);
            _fields = [.. origin.Fields.Select(field => field.Clone())];
        }

        /// <summary>
        /// These are the name-based JSON forms of the relation. [field: NonSerialized] keeps their
        /// backing fields out of [Serializable] serialization, while Child, Parent and Fields are
        /// themselves excluded from JSON.
        /// </summary>
        [JsonPropertyName("$parnt")]
        [JsonInclude]
        [field: NonSerialized]
        public string ParentForSerialization { get; set; }

        [JsonPropertyName("$child")]
        [JsonInclude]
        [field: NonSerialized]
        public string ChildForSerialization { get; set; }

        [JsonPropertyName("$fields")]
        [JsonPropertyOrder(10)]
        [JsonInclude]
        [field: NonSerialized]
        internal object FieldsForSerialization { get; set; }

        [JsonIgnore]
        public BlockRegion Child
        {
            get => _from;
            set => _from = value;
        }

        [JsonIgnore]
        public BlockRegion Parent
        {
            get => _to;
            set => _to = value;
        }

        [JsonIgnore]
        public List<ScreenBlockRelationField> Fields => _fields;

        public override string ToString()
        {
            return $"Child: {Child}({string.Join(",", Fields.Select(f => f.ChildField.Name))}), Parent: {Parent}({string.Join(",", Fields.Select(f => f.ParentField.Name))})";
        }

        public ScreenBlockRelation Clone(ICloneContext cloneContext)
        {
            return new ScreenBlockRelation(this, cloneContext);
        }

        void ICustomJsonSerializable<ScreenJsonSerializationContext>.BeforeJsonSerialization(ScreenJsonSerializationContext context)
        {
            ParentForSerialization = Parent?.Name;
            ChildForSerialization = Child?.Name;
            FieldsForSerialization = _fields.SerializeRelationFields();
        }

        void ICustomJsonSerializable<ScreenJsonSerializationContext>.AfterJsonDeserialization(ScreenJsonSerializationContext context, System.Text.Json.JsonSerializerOptions options)
        {
            // First throws InvalidOperationException when no region on context.Screen has the
            // stored name. Parent and Child are assigned before the field lookups because those
            // lookups read their fields by name, and they return null for an unknown field name.
            Parent = context.Screen.GetBlockRegions().First(d => d.Name == ParentForSerialization);
            Child = context.Screen.GetBlockRegions().First(d => d.Name == ChildForSerialization);
            Fields.DeserializeFields(FieldsForSerialization, name => Parent.GetFields().FirstOrDefault(f => f.Name == name), name => Child.GetFields().FirstOrDefault(f => f.Name == name));
        }

        void ICustomJsonSerializable<ScreenJsonSerializationContext>.CleanUp()
        {
            ParentForSerialization = null;
            ChildForSerialization = null;
            FieldsForSerialization = null;
        }

        /// <summary>
        /// For example, Child region OrdersGrid and Parent region CustomersGrid give the key
        /// OrdersGrid-&gt;CustomersGrid. A missing region contributes an empty name.
        /// </summary>
        protected override string GetItemKeyInternal()
        {
            return $"{Child?.Name}->{Parent?.Name}";
        }

        protected override void SetItemKeyInternal(string key)
        {
        }
    }

    [Serializable]
    public sealed class ScreenBlockRelationField : ISerializationRelationField<IEntityField>
    {
        private IEntityField _from;
        private IEntityField _to;

        public ScreenBlockRelationField()
        {
        }

        /// <summary>
        /// Copies both field references, so the IEntityField objects are shared with origin, not
        /// duplicated.
        /// </summary>
        public ScreenBlockRelationField(ScreenBlockRelationField origin)
        {
            ParentField = origin.ParentField;
            ChildField = origin.ChildField;
        }

        public IEntityField ChildField
        {
            get => _from;
            set => _from = value;
        }

        public IEntityField ParentField
        {
            get => _to;
            set => _to = value;
        }

        public ScreenBlockRelationField Clone()
        {
            return new ScreenBlockRelationField(this);
        }
    }
}
