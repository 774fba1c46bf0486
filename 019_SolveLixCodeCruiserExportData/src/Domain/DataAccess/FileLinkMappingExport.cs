/*
 * Export data named FileLinkMapping that holds an optional database mapping manager, optional
 * connection settings and the SysFile data object. All three values are set once in the
 * constructor and stored as given; only the first two are declared nullable, and sysFile is not
 * checked.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.Database.Contracts.Objects;
using System.Data.Common;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class FileLinkMappingExport : NamedTextTransformExportData
    {
        public IDatabaseMappingManager? DatabaseMappingManager { get; }

        public IDatabaseConnectionSettings? DatabaseConnectionSettings { get; }

        public DataObject SysFile { get; }

        public FileLinkMappingExport(
            IDatabaseMappingManager? databaseMappingManager,
            IDatabaseConnectionSettings? databaseConnectionSettings,
            DataObject sysFile)
            : base("FileLinkMapping")
        {
            DatabaseMappingManager = databaseMappingManager;
            DatabaseConnectionSettings = databaseConnectionSettings;
            SysFile = sysFile;
        }
    }
}
