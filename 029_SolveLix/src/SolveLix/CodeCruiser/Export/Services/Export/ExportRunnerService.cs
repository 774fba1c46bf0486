using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;

namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// Runs one export through an ExportService built for the caller's trace and progress.
/// </summary>
internal sealed class ExportRunnerService : IExportRunnerService
{
    private readonly IExportServiceFactory _exportServiceFactory;

    public ExportRunnerService(IExportServiceFactory exportServiceFactory)
    {
        _exportServiceFactory = exportServiceFactory;
    }

    /// <summary>
    /// Starts the caller's progress (the export only reports its steps' names, so no total) and
    /// finishes it when the export ends.
    /// </summary>
    public ExportResult Export(ISolution solution, ExportConfiguration configuration, ITrace trace, IProgress progress)
    {
        progress.Start(null);
        try
        {
            return _exportServiceFactory.Create(trace, progress).Export(solution, configuration);
        }
        finally
        {
            progress.Finish();
        }
    }
}
