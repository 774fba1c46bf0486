/*
 * Supplies the MSSQL-specific parts of the database mapping: the platform identity, the SQL
 * platform singleton, the files table name, schema lookup, and a factory for property exports. The
 * registration extension adds it as a singleton IDatabaseMappingManager.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Database.Contracts;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MSSQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    public sealed class MSSQLMappingManager : DatabaseMappingManager
    {
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        /// <summary>
        /// The cast throws InvalidCastException when the data object's mapping is not
        /// MSSQLDataObjectSettings.
        /// </summary>
        public override string GetSchemaName(IDataObjectDatabaseMapped data) => ((MSSQLDataObjectSettings)data.DatabaseMapping).Schema;

        public override IDataObjectPropertyDatabaseMappingExport CreateProperty(IPlainDataObjectPropertyDatabaseMapped property, string entityClassName) 
            => new MSSQLDataObjectPropertyDatabaseMappingExport(property, entityClassName);

        public override ISqlPlatform SqlPlatform => MSSQLPlatform.Instance;

        public override string FilesTableName => "Files";
    }
}
