using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Database
{
    /// <summary>
    /// Lookup of database objects that have already been converted, used while relations are built.
    /// </summary>
    public interface ITreeModelToDatabaseItemConverterContext
    {
        /// <summary>
        /// Resolves the database data object for the specified data object.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <returns></returns>
        IDatabaseDataObject Resolve(IDataObjectDatabaseMapped dataObject);

        /// <summary>
        /// Resolves the database field for the specified data object and its property.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        IDatabaseField Resolve(IDataObjectDatabaseMapped dataObject, IPlainDataObjectPropertyDatabaseMapped property);
    }
}
