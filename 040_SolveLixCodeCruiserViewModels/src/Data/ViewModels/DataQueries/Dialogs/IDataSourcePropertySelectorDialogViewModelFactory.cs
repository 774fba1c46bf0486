using SolveLix.CodeCruiser.Data.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs
{
    /// <summary>
    /// IDataSourcePropertySelectorDialogViewModelFactory
    /// </summary>
    public interface IDataSourcePropertySelectorDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="selectedMode"></param>
        /// <returns></returns>
        DataSourcePropertySelectorDialogViewModel Create(DataQuery dataSource, bool selectedMode = false);
    }
}
