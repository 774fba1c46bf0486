using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    /// <summary>
    /// Field of a table entity, carrying the name of its column.
    /// </summary>
    public interface ITableEntityField: IEntityField
    {
        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        string ColumnName { get; }
    }
}
