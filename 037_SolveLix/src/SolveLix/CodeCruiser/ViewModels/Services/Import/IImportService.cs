/*
 * Creates a new Solution, or imports into a given one and returns a Solution.
 */
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ViewModels.Services.Import
{
    public interface IImportService
    {
        Solution CreateNewSolution();
        Solution Import(Solution solution);
    }
}
