/*
 * Holds the entity exports for a named text transform called "DomainActionKeys.Object". The
 * collection is stored by reference and exposed read-only through ObjectExports.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Represents object action keys.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataObjectActionKeysExport : NamedTextTransformExportData
    {
        public CSharpMetadataObjectActionKeysExport(IReadOnlyCollection<IEntityExport> objectExports)
            : base("DomainActionKeys.Object")
        {
            // Get-only property, so the reference is fixed after construction; a null argument is
            // stored as is, since nothing checks it.
            ObjectExports = objectExports;
        }

        /// <summary>
        /// Gets the object exports.
        /// </summary>
        public IReadOnlyCollection<IEntityExport> ObjectExports { get; }
    }
}
