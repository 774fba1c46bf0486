/*
 * Holds the entity exports for a named text transform called "DomainActions.Object". The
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
    /// Represents object actions.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataObjectActionsExport : NamedTextTransformExportData
    {
        public CSharpMetadataObjectActionsExport(IReadOnlyCollection<IEntityExport> objectExports)
            : base("DomainActions.Object")
        {
            // Get-only property, fixed after construction; nothing rejects a null or empty
            // collection here.
            ObjectExports = objectExports;
        }

        /// <summary>
        /// Gets the object exports.
        /// </summary>
        public IReadOnlyCollection<IEntityExport> ObjectExports { get; }
    }
}
