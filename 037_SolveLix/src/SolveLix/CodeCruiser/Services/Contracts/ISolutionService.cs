using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Services.Contracts
{
    /// <summary>
    /// The solution currently open in the designer.
    /// </summary>
    public interface ISolutionService
    {
        /// <summary>
        /// Null while no solution is open; check HasSolution first.
        /// </summary>
        ISolution Value { get; }

        bool HasSolution { get; }

        /// <summary>
        /// Reloads the open solution from its file.
        /// </summary>
        void Reload();
    }
}
