using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// Link between a parent and a child data object, made of pairs of fields, with a navigation
    /// property on each side.
    /// </summary>
    public interface IRelation: ITreeItemModel, INamedObject, ITraceObject, ISystem
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        RelationType Type { get; }
        
        /// <summary>
        /// Gets the parent.
        /// </summary>
        IDataObject ParentEntity { get; }

        /// <summary>
        /// Gets the child.
        /// </summary>
        IDataObject ChildEntity { get; }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        IReadOnlyCollection<IRelationField> Fields { get; }

        /// <summary>
        /// Gets the relationship field.
        /// </summary>
        INavigationDataObjectProperty NavigationToParentProperty { get; }

        /// <summary>
        /// Gets the relationship field.
        /// </summary>
        INavigationDataObjectProperty NavigationToChildProperty { get; }

        /// <summary>
        /// Gets a value indicating whether [allow zero or one child side].
        /// </summary>
        bool AllowZeroOrOneChildSide { get; }

        /// <summary>
        /// Removes one field pair from the relation.
        /// </summary>
        void RemoveField(IRelationField relationField);
    }

    /// <summary>
    /// Relation with database settings; its ParentEntity and ChildEntity hide the base ends with
    /// their mapped types.
    /// </summary>
    public interface IRelationDatabaseMapped : IRelation, IDatabaseMapped<IDatabaseDataObjectRelationSettings>
    {
        /// <summary>
        /// Hides the base parent with its database-mapped type.
        /// </summary>
        IDataObjectDatabaseMapped ParentEntity { get; }
        /// <summary>
        /// Hides the base child with its database-mapped type.
        /// </summary>
        IDataObjectDatabaseMapped ChildEntity { get; }
    }
}
