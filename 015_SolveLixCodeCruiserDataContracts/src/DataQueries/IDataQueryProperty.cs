using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Data.Contracts.DataQueries
{
    /// <summary>
    /// Column of a data query, with visibility, sort settings, formatting and domain grouping.
    /// </summary>
    public interface IDataQueryProperty : IEntityField, ISupportValueFormatting, ISysObject, IDbMappedObject, IDomainEntityField
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets the sorting.
        /// </summary>
        Sorting Sorting { get; set; }

        /// <summary>
        /// Gets or sets the sorting order.
        /// </summary>
        int SortingOrder { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has sorting.
        /// </summary>
        bool HasSorting { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is select many.
        /// </summary>
        bool IsSelectMany { get; }
    }
}
