/*
 * Creates the property selector dialog for a DataQuery. The selectedMode flag is optional and
 * defaults to false when it is omitted.
 */
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IDataSourcePropertySelectorDialogViewModelFactory
    {
        DataSourcePropertySelectorDialogViewModel Create(DataQuery dataSource, bool selectedMode = false);
    }
}
