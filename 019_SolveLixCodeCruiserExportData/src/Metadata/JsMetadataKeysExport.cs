/*
 * JavaScript counterpart of the C# keys export: same MetadataKey array, with the camel-case
 * transform name "domainObjectKeys".
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Represents domain object keys.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class JsMetadataKeysExport : MetadataKeysExport
    {
        public JsMetadataKeysExport(MetadataKey[] keys)
            : base("domainObjectKeys", keys)
        {
        }
    }
}
