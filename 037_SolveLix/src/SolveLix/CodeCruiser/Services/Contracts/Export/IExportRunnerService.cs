/*
 * Exports a solution under an ExportConfiguration, reporting through an ITrace and an IProgress,
 * and returns an ExportResult.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public interface IExportRunnerService
    {
        ExportResult Export(ISolution solution, ExportConfiguration configuration, ITrace trace, IProgress progress);
    }
}
