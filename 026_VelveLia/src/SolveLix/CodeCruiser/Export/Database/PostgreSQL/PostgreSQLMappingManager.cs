using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// PostgreSQL implementation of DatabaseMappingManager
    /// </summary>
    /// <seealso cref="DatabaseMappingManager" />
    public sealed class PostgreSQLMappingManager : DatabaseMappingManager
    {
        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <value>
        /// The platform.
        /// </value>
        public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

        /// <summary>
        /// Gets the name of the schema.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public override string GetSchemaName(IDataObjectDatabaseMapped data) =>
            ((PostgreSQLDataObjectSettings) data.DatabaseMapping).Schema;

        /// <summary>
        /// Creates the property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="entityClassName">Name of the entity class.</param>
        /// <returns></returns>
        public override IDataObjectPropertyDatabaseMappingExport CreateProperty(
            IPlainDataObjectPropertyDatabaseMapped property, string entityClassName) =>
            new PostgreSQLDataObjectPropertyDatabaseMappingExport(property, entityClassName);

        /// <summary>
        /// Gets the SQL platform.
        /// </summary>
        public override ISqlPlatform SqlPlatform => PostgreSQLPlatform.Instance;

        /// <summary>
        /// DateTimeOffset type is resolved using compatible type DateTime
        /// </summary>
        /// <param name="type">Original CLR type</param>
        /// <returns>Resolved compatible CLR type for database operation</returns>
        public override Type ResolveCompatibleType(Type type)
        {
            // DateTimeOffset is mapped to DateTime for database operations; offset information is
            // not carried by the resolved type.
            if (type == typeof(DateTimeOffset))
            {
                return typeof(DateTime);
            }

            // Every other type keeps the base resolution, so only DateTimeOffset is special-cased
            // here.
            return base.ResolveCompatibleType(type);
        }

        /// <summary>
        /// Lower-case name, matching the table the domain initialization script updates as "files"
        /// under the system prefix.
        /// </summary>
        public override string FilesTableName => "files";
    }
}
