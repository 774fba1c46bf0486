/*
 * Passes one flag to a JavaScript template whose base name is fixed to "vendors". The flag tells
 * the template whether external libraries are loaded from a CDN.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular
{
    [JavaScriptExportImportFormat]
    public class ImportExternalLibrariesExport : NamedTextTransformExportData
    {
        public ImportExternalLibrariesExport(bool useCdnForJsLibraries) : base("vendors")
        {
            UseCdn = useCdnForJsLibraries;
        }

        /// <summary>
        /// The setter is private, so the value set by the constructor cannot change afterwards.
        /// </summary>
        public bool UseCdn { get; private set; }
    }
}
