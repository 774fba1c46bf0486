namespace SolveLix.CodeCruiser.Data.Contracts.DataQueries
{
    /// <summary>
    /// One row that a data source returns.
    /// </summary>
    public interface IDataSourceResult
    {
    }
}
