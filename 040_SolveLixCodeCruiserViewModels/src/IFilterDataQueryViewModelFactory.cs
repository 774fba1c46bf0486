/*
 * Creates the filter view model for a parent DataQueryViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;


namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IFilterDataQueryViewModelFactory
    {
        FilterDataQueryViewModel Create(DataQueryViewModel parent);
    }
}
