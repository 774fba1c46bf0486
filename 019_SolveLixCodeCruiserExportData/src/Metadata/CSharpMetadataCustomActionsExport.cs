/*
 * Holds server action implementation exports for a named text transform called
 * "DomainActions.Custom". The array reference is kept as given, with no copy or filter, and is
 * exposed through Actions.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Metadata
{
    /// <summary>
    /// Custom .cs actions file.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataCustomActionsExport : NamedTextTransformExportData
    {
        public CSharpMetadataCustomActionsExport(ServerActionImplementationExport[] actions)
            : base("DomainActions.Custom")
        {
            // Assigned only here; the private setter keeps other classes from swapping the array,
            // but its elements can still change.
            Actions = actions;
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <value>The actions.</value>
        public ServerActionImplementationExport[] Actions { get; private set; }
    }
}
