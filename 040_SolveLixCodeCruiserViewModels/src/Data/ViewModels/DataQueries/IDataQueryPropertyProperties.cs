/*
 * Typed member properties for a data query property. They add a settable Sorting value, a numeric
 * sorting order and a read-only flag that tells whether sorting is set.
 */
using SolveLix.Common.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    public interface IDataQueryPropertyProperties : ITypedMemberModelProperties
    {
        Sorting Sorting { get; set; }
        double SortingOrder { get; set; }

        bool HasSorting { get; }
    }
}
