/*
 * Bundles database connections for a configuration export with the fixed name
 * "web.db.connections". The collection is stored as given, not copied, so readers see its current
 * contents.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Configuration
{
    [ConfigExportImportFormat]
    public sealed class DatabaseConnectionsConfigExport : NamedTextTransformExportData
    {
        public DatabaseConnectionsConfigExport(IReadOnlyCollection<IDatabaseConnection> connections) : base("web.db.connections")
        {
            Connections = connections;
        }

        public IReadOnlyCollection<IDatabaseConnection> Connections { get; private set; }
    }
}
