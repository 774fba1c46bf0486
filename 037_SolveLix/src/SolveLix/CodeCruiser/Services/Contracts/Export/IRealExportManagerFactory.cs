using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Creates the export manager that writes the files of one export.
    /// </summary>
    public interface IRealExportManagerFactory
    {
        RealExportManager Create(string exportPath, IPlatform platform, IPlatform sqlPlatform, bool prepareExportTemplate);
    }
}
