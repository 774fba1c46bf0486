/*
 * Gives export data objects a short way to build their file configuration, either as a standalone
 * file with its own path or as a file nested under another configuration.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Contracts
{
    public static class ExportConfigurationExtensions
    {
        public static IExportImportConfiguration ToExportFile(this IExportData exportObject, string path = null, string extraPath = null, bool overrideExisted = false)
        {
            return ExportImportConfiguration.Create(exportObject, path, null, extraPath, overrideExisted);
        }

        /// <summary>
        /// The dependent form passes no path, so Create takes Path and ExtraPath from dependUpon,
        /// and it throws if the format is not marked DependentUpon.
        /// </summary>
        public static IExportImportConfiguration ToExportFile(this IExportData exportObject, IExportImportConfiguration dependUpon, bool overrideExisted = false)
        {
            return ExportImportConfiguration.Create(exportObject, null, dependUpon, null, overrideExisted);
        }
    }
}
