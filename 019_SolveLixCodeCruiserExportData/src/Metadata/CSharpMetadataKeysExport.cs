/*
 * Names the C# metadata keys transform "DomainObjectKeys"; the MetadataKeysExport base stores the
 * given key array unchanged.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// .cs keys file.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataKeysExport : MetadataKeysExport
    {
        public CSharpMetadataKeysExport(MetadataKey[] keys)
            : base("DomainObjectKeys", keys)
        {
        }
    }
}
