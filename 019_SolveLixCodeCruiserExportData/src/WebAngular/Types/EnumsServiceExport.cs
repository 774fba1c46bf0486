/*
 * Passes the enum names to a JavaScript template. The name of the service is used as the export's
 * name.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Types
{
    [JavaScriptExportImportFormat]
    public sealed class EnumsServiceExport : NamedTextTransformExportData
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy.
        /// </summary>
        public List<string> Enums { get; private set; }

        public EnumsServiceExport(List<string> enums, string serviceName) : base(serviceName)
        {
            Enums = enums;
        }
    }
}
