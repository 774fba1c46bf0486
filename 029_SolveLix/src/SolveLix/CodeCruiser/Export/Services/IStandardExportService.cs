using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Export.Services;

public interface IStandardExportService
{
    /// <summary>
    /// Cancellation is optional, and the default token never cancels.
    /// </summary>
    void Export(ITrace trace, IProgress progress, Solution solution, SolutionExportSettings solutionExportSettings, CancellationToken cancellationToken = default);
}
