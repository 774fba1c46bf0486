/*
 * Exports a solution under an ExportConfiguration without trace or progress parameters and returns
 * an ExportResult.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public interface IExportService
    {
        ExportResult Export(ISolution solution, ExportConfiguration configuration);
    }
}
