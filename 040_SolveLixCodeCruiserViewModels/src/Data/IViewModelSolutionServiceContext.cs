using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// Read-only view of the loaded solution; UpdateKind tells observers whether a full reload or a
    /// light module refresh is under way.
    /// </summary>
    public interface IViewModelSolutionServiceContext : ISolutionService
    {
        /// <summary>
        /// Default folder used for exports of this solution.
        /// </summary>
        string DefaultExportPath { get; }

        /// <summary>
        /// Gets the solution file path hash.
        /// </summary>
        string GetSolutionFilePathHash();

        /// <summary>
        /// The solution model currently loaded.
        /// </summary>
        Solution Value { get; }

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <value>
        /// The resource manager.
        /// </value>
        IViewResourceManager ResourceManager { get; }

        /// <summary>
        /// Gets the update kind.
        /// </summary>
        /// <value>
        /// The update kind.
        /// </value>
        SolutionUpdateKind UpdateKind { get; }
    }
}
