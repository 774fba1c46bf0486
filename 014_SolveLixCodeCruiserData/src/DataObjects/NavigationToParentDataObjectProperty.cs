/*
 * Navigation property from the child side of a relation to its parent entity, always exposed as a
 * single NavigationParent field.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    [Serializable]
    public sealed class NavigationToParentDataObjectProperty : NavigationDataObjectProperty
    {
        [JsonConstructor]
        internal NavigationToParentDataObjectProperty() : base(null) { }
        public NavigationToParentDataObjectProperty(IRelation relation) : base(relation)
        {
        }

        [JsonIgnore]
        public override DataObjectPropertyType Type { get { return DataObjectPropertyType.NavToParent; } }

        [JsonIgnore]
        public override EntityFieldType FieldType { get { return EntityFieldType.NavigationParent; } }

        [JsonIgnore]
        public override IDataObject DataObject { get { return Relation?.ParentEntity; } }

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            // Without a relation this returns DataTypeHandle.Empty, where the child-side property
            // throws. With a relation it passes false, false, so the parent's type is neither
            // nullable nor a collection.
            return Relation != null ? manager.GetHandle(Relation.ParentEntity.DataType, false, false) : DataTypeHandle.Empty;
        }
    }
}
