using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// Combines the read-only solution context with the operations that open, reload and modify the
    /// solution.
    /// </summary>
    public interface IViewModelSolutionService : IViewModelSolutionServiceContext, ISolutionService
    {
        /// <summary>
        /// Open a solution file from the spectied path.
        /// </summary>
        /// <param name="solutionPath">Full path to the solution file.</param>
        void Open(string solutionPath);

        /// <summary>
        /// Resets / reload the solution file from the same path.
        /// </summary>
        /// <param name="solutionPath">Full path to the solution file.</param>
        void ReOpen(string solutionPath);

        /// <summary>
        /// Reload the solution file into the memory.
        /// </summary>
        new void Reload();

        /// <summary>
        /// Applies the module from staging.
        /// </summary>
        /// <param name="stagingModule">The staging module.</param>
        void ApplyModuleFromStaging(Module stagingModule);

        // Sprawdza spójność modelu zarządzania użytkownikami; jeżeli to niezbędne, dodaje brakujące elementy.
        void EnsureUserManagement();
    }
}
