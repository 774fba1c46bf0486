using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// Receives solution reloads and saves or restores the tree layout; restore resolves tree items
    /// through the solution map passed in.
    /// </summary>
    public interface ISolutionObserver
    {
        /// <summary>
        /// Updates the solution.
        /// </summary>
        void UpdateSolution(IViewModelSolutionServiceContext context);

        /// <summary>
        /// Saves the solution layout.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void SaveSolutionLayout(SolutionLayoutSettings settings);

        /// <summary>
        /// Restores the solution layout.
        /// </summary>
        /// <param name="solutionMap">The solution map.</param>
        /// <param name="settings">The settings.</param>
        void RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings);
    }
}
