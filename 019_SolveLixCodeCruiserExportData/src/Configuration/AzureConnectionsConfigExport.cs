/*
 * Bundles Azure connections for a configuration export with the fixed name
 * "web.azure.connections". The collection is stored as given, not copied, so readers see its
 * current contents.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Configuration
{
    [ConfigExportImportFormat]
    public sealed class AzureConnectionsConfigExport : NamedTextTransformExportData
    {
        public AzureConnectionsConfigExport(IReadOnlyCollection<IAzureConnection> connections) : base("web.azure.connections")
        {
            Connections = connections;
        }

        public IReadOnlyCollection<IAzureConnection> Connections { get; private set; }
    }
}
