using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Creates the export managers
    /// </summary>
    public interface IExportManagerFactory
    {
        /// <summary>
        /// Creates a virtual export manager
        /// </summary>
        /// <param name="platform">The export platform specific data</param>
        /// <returns>An instance of <see cref="VirtualExportManager"/></returns>
        VirtualExportManager CreateVirtualExportManager(IPlatform platform);

        /// <summary>
        /// Creates a real export manager
        /// </summary>
        /// <param name="exportPath">The export path</param>
        /// <param name="platform">The export platform</param>
        /// <param name="sqlPlatform">The optional platform used for sql resources</param>
        /// <param name="prepareExportTemplate">Indicates whether we should prepare the export template</param>
        /// <returns>An instance of <see cref="RealExportManager"/></returns>
        RealExportManager CreateRealExportManager(string exportPath, IPlatform platform, IPlatform sqlPlatform, bool prepareExportTemplate);
    }
}
