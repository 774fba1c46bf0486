/*
 * C# objects transform named "DomainObjects"; the MetadataObjectsExport base sorts the objects by
 * CodeName into a new array, so the caller's order is not kept.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// .cs objects file.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataObjectsExport : MetadataObjectsExport
    {
        public CSharpMetadataObjectsExport(ISysObjectExport[] objects)
            : base("DomainObjects", objects)
        {
        }
    }
}
