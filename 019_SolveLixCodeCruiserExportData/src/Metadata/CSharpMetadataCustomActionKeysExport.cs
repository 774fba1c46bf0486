/*
 * Holds server action implementation exports for a named text transform called
 * "DomainActionKeys.Custom". The array reference is kept as given, not copied or filtered, and is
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
    /// Represents custom action keys.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class CSharpMetadataCustomActionKeysExport : NamedTextTransformExportData
    {
        public CSharpMetadataCustomActionKeysExport(ServerActionImplementationExport[] actions)
            : base("DomainActionKeys.Custom")
        {
            // Assigned only here; the private setter stops code outside the class from replacing
            // the array, though its elements stay writable.
            Actions = actions;
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <value>The actions.</value>
        public ServerActionImplementationExport[] Actions { get; private set; }
    }
}
