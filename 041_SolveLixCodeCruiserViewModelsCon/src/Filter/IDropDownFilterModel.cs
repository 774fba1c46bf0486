/*
 * Filter model for drop-downs, adding a flag for refreshing before expanding.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Filter
{
    public interface IDropDownFilterModel : IFilterModel
    {
        bool RefreshBeforeExpand { get; }
    }
}
