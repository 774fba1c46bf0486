/*
 * JavaScript objects transform named "domainObjects"; the base sorts the objects by CodeName into
 * a new array, as for the C# variant.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Represents domain objects.
    /// </summary>
    [JavaScriptExportImportFormat]
    public sealed class JsMetadataObjectsExport : MetadataObjectsExport
    {
        public JsMetadataObjectsExport(ISysObjectExport[] objects)
            : base("domainObjects", objects)
        {
        }
    }
}
