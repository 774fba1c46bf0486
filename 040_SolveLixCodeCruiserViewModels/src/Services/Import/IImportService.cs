using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ViewModels.Services.Import
{
    /// <summary>
    /// IImportService
    /// </summary>
    public interface IImportService
    {
        /// <summary>
        /// Create New Solution
        /// </summary>
        /// <returns></returns>
        Solution CreateNewSolution();

        /// <summary>
        /// Import Solution
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        Solution Import(Solution solution);
    }
}
