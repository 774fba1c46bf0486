using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Database
{
    /// <summary>
    /// Converts model items into database items: schemas, data objects, relations, fields and
    /// indexes.
    /// </summary>
    public interface ITreeModelToDatabaseItemConverter: IDatabaseItem
    {
        /// <summary>
        /// Converts to schema.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        IDatabaseSchema ConvertToSchema(IDataObjectContainer container);
        /// <summary>
        /// Converts the specified data object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="includeChildren">if set to <c>true</c> [include children].</param>
        /// <returns></returns>
        IDatabaseDataObject Convert(IDataObjectDatabaseMapped dataObject, bool includeChildren = true);

        /// <summary>
        /// Converts the specified relation.
        /// </summary>
        /// <param name="relation">The relation.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IDatabaseDataObjectRelation Convert(IRelationDatabaseMapped relation, ITreeModelToDatabaseItemConverterContext context);

        /// <summary>
        /// Converts the specified property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        IDatabaseField Convert(IDatabaseMapped<IDatabaseFieldSettings> property, IDatabaseDataObject parent);

        /// <summary>
        /// Converts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="getFieldSync">The get database sync.</param>
        /// <returns></returns>
        IDatabaseDataObjectIndex Convert(IDataObjectDatabaseMappedIndex index, IDatabaseDataObject parent, System.Func<IDatabaseMapped<IDatabaseFieldSettings>, IDatabaseField> getFieldSync);
    }
}
