/*
 * Creates the fields data source view model for a parent DataQueryViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IFieldsDataSourceViewModelFactory
    {
        FieldsDataSourceViewModel Create(DataQueryViewModel parent);
    }
}
