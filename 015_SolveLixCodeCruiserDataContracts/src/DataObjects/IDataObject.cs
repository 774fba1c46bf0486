using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// Entity backed by a data object: properties, relations, key handling, and factories for new
    /// parts.
    /// </summary>
    public interface IDataObject : IDomainObject, IEntity<IDataObjectProperty>, IDataSource, IDataObjectContainer
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        IEntityKey<IPlainDataObjectProperty> Key { get; }
        
        /// <summary>
        /// Gets the properties.
        /// </summary>
        IReadOnlyCollection<IDataObjectProperty> Properties { get; }

        /// <summary>
        /// Relations this data object takes part in; the mapped variant hides this with
        /// database-mapped relations.
        /// </summary>
        IEnumerable<IRelation> Relations { get; }

        /// <summary>
        /// Gets the child audit entities names.
        /// </summary>
        IReadOnlyList<string> AuditChildren { get; }
        
        /// <summary>
        /// Gets a value indicating whether [support reporting].
        /// </summary>
        /// <value>
        /// <c>true</c> if [support reporting]; otherwise, <c>false</c>.
        /// </value>
        bool SupportReporting { get; }

        /// <summary>
        /// Gets the default color of the image.
        /// </summary>
        /// <value>
        /// The default color of the image.
        /// </value>
        byte[] DefaultImageColor { get; }

        /// <summary>
        /// Gets the plain properties.
        /// </summary>
        IEnumerable<IPlainDataObjectProperty> GetPlainProperties();

        /// <summary>
        /// Gets the navigation properties.
        /// </summary>
        IEnumerable<INavigationDataObjectProperty> GetNavigationProperties();

        /// <summary>
        /// Gets the type of the data.
        /// </summary>
        DataTypeClasses DataTypeClass { get; }
        
        /// <summary>
        /// Adds the property.
        /// </summary>
        /// <param name="property">The property.</param>
        void AddProperty(IDataObjectProperty property);

        /// <summary>
        /// Removes the property.
        /// </summary>
        /// <param name="property">The property.</param>
        bool RemoveProperty(IDataObjectProperty property);

        /// <summary>
        /// Removes the child.
        /// </summary>
        /// <param name="relation">The relation.</param>
        void RemoveRelation(IRelation relation);

        /// <summary>
        /// Changes the key.
        /// </summary>
        /// <param name="keyFields">The key fields.</param>
        void ChangeKey(IPlainDataObjectProperty[] keyFields);

        /// <summary>
        /// Creates the plain property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IPlainDataObjectProperty CreatePlainProperty(string name);

        /// <summary>
        /// Creates a relation whose child is the given entity.
        /// </summary>
        IRelation CreateRelation(IDataObject childEntity);

        /// <summary>
        /// Creates empty database settings for a relation mapping.
        /// </summary>
        IDatabaseDataObjectRelationSettings CreateRelationMapping();
    }

    /// <summary>
    /// Data object with database mapping; its indexes and relations are also mapped.
    /// </summary>
    public interface IDataObjectDatabaseMapped : IDataObject, IDatabaseMapped<IDatabaseDataObjectSettings>
    {
        /// <summary>
        /// Indexes on the table, each one carrying its own database settings.
        /// </summary>
        IReadOnlyCollection<IDataObjectDatabaseMappedIndex> Indexes { get; }

        /// <summary>
        /// Hides IDataObject.Relations; the result depends on the static type it is read through.
        /// </summary>
        IEnumerable<IRelationDatabaseMapped> Relations { get; }
    }
}
