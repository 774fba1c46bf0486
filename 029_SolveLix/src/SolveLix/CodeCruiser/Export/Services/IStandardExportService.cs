/*
 * Contract for running a standard export of a solution with its export settings, options, trace
 * and progress, returning an ExportResult; cancellation is optional.
 */
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Export;

namespace SolveLix.CodeCruiser.Export.Services;

public interface IStandardExportService
{
    ExportResult Export(IExportOptions options, ITrace trace, IProgress progress, Solution solution, SolutionExportSettings solutionExportSettings, CancellationToken cancellationToken = default);
}
