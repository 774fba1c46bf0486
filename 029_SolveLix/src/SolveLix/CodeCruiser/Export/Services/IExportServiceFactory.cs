/*
 * Contract for building an ExportService from a trace and a progress sink.
 */
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;

namespace SolveLix.CodeCruiser.Export.Services;

public interface IExportServiceFactory
{
    SolveLix.CodeCruiser.Export.Services.Export.ExportService Create(ITrace trace, IProgress progress);
}
