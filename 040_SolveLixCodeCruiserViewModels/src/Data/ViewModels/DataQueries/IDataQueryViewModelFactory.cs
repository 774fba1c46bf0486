namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    /// <summary>
    /// IDataQueryViewModelFactory
    /// </summary>
    public interface IDataQueryViewModelFactory
    {
        /// <summary>
        /// Create Fields
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        FieldsDataSourceViewModel CreateFields(DataQueryViewModel parent);

        /// <summary>
        /// Create Filter
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        FilterDataQueryViewModel CreateFilter(DataQueryViewModel parent);
    }
}
