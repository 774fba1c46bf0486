/*
 * Supplies the Oracle pieces to the shared database mapping workflow: the platform identifier,
 * schema lookup, property wrappers, the SQL platform singleton and a fixed files table name.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Database.Contracts;
using SolveLix.Database.Oracle;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    ///     An ORACLE Specific implementation of <see cref="DatabaseMappingManager" />
    /// </summary>
    public sealed class OracleMappingManager : DatabaseMappingManager
    {
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        public override string GetSchemaName(IDataObjectDatabaseMapped data)
        {
            // The cast assumes the object's mapping is OracleDataObjectSettings, so any other
            // mapping type throws InvalidCastException, and a null mapping throws when Schema is
            // read.
            return ((OracleDataObjectSettings)data.DatabaseMapping).Schema;
        }

        public override IDataObjectPropertyDatabaseMappingExport CreateProperty(IPlainDataObjectPropertyDatabaseMapped property, string entityClassName)
        {
            return new OracleDataObjectPropertyDatabaseMappingExport(property, entityClassName);
        }

        public override ISqlPlatform SqlPlatform => OraclePlatform.Instance;

        public override string FilesTableName => "Files";
    }
}
