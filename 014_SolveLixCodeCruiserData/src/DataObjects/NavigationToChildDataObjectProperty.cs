/*
 * Navigation property from the parent side of a relation to its child entity. The relation's type
 * decides whether the field is a single child or a collection.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    [Serializable]
    public sealed class NavigationToChildDataObjectProperty : NavigationDataObjectProperty
    {
        [JsonConstructor]
        internal NavigationToChildDataObjectProperty() : base(null) { }
        public NavigationToChildDataObjectProperty(IRelation relation) : base(relation)
        {
        }

        [JsonIgnore]
        public override DataObjectPropertyType Type { get { return DataObjectPropertyType.NavToChild; } }

        /// <summary>
        /// Only OneToOne maps to a single child. OneToMany, any other type and a missing relation
        /// all report a collection.
        /// </summary>
        [JsonIgnore]
        public override EntityFieldType FieldType { get { return Relation?.Type == RelationType.OneToOne ? EntityFieldType.NavigationChildSingle : EntityFieldType.NavigationChildCollection; } }

        [JsonIgnore]
        public override IDataObject DataObject { get { return Relation?.ChildEntity; } }

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            switch (Relation?.Type)
            {
                case (RelationType.OneToOne):
                case (RelationType.OneToMany):
                    // The IDataType overload takes isNullable before isCollection.
                    return manager.GetHandle(Relation.ChildEntity.DataType, false, true);
            }
            // Reached when Relation is null or its type is neither OneToOne nor OneToMany. Both
            // handled cases yield a non-nullable collection handle of the child's data type.
            throw new ArgumentOutOfRangeException();
        }
    }
}
