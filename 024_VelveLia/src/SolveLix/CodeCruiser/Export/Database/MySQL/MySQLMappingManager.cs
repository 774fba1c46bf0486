/*
 * Supplies the MySQL-specific parts of the database export: the platform, no schema name, the
 * files table name, a type substitution, and property mappings read from MySQL field settings.
 * MySQLMappingManager wraps each mapped property in a
 * MySQLDataObjectPropertyDatabaseMappingExport. That wrapper answers the Unicode, length,
 * precision, scale and generation questions directly from the property's DatabaseMapping.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    internal sealed class MySQLDataObjectPropertyDatabaseMappingExport : DataObjectPropertyDatabaseMappingExport<MySQLFieldSettings>
    {
        public MySQLDataObjectPropertyDatabaseMappingExport(IPlainDataObjectPropertyDatabaseMapped data, string entityClassName)
            : base(data, entityClassName)
        {
        }

        public override bool IsUnicode => DatabaseMapping.IsUnicode;

        public override int? Length => DatabaseMapping.Length;

        public override DatabaseGeneratedOption DatabaseGenerated
        {
            get
            {
                // An Identity field stays Identity only when SupportsIdentityGenerationDataType
                // accepts the property's type; otherwise it is treated as not generated. Any
                // MySQLFieldType value outside these three cases throws.
                switch (DatabaseMapping.Type)
                {
                    case MySQLFieldType.Regular:
                        return DatabaseGeneratedOption.None;

                    case MySQLFieldType.Identity:
                        return SupportsIdentityGenerationDataType() ? DatabaseGeneratedOption.Identity : DatabaseGeneratedOption.None;

                    case MySQLFieldType.Computed:
                        return DatabaseGeneratedOption.Computed;
                }

                throw new System.ArgumentOutOfRangeException();
            }
        }

        public override byte? Precision => DatabaseMapping.Precision;

        public override sbyte? Scale => DatabaseMapping.Scale;
    }

    public sealed class MySQLMappingManager : DatabaseMappingManager
    {
        public override DatabasePlatform Platform => SolveLix.Database.MySQL.MySQLPlatformManager.Platform;

        public override string GetSchemaName(IDataObjectDatabaseMapped data)
        {
            // No schema name is given for any data object on MySQL.
            return null;
        }

        public override IDataObjectPropertyDatabaseMappingExport CreateProperty(IPlainDataObjectPropertyDatabaseMapped property, string entityClassName)
            => new MySQLDataObjectPropertyDatabaseMappingExport(property, entityClassName);

        public override Data.Contracts.Transformation.ISqlPlatform SqlPlatform => MySQLPlatform.Instance;

        public override string FilesTableName => "files";
        
        public override Type ResolveCompatibleType(Type type)
        {
            // DateTimeOffset is replaced with DateTime; every other type goes to the base
            // resolver.
            if(type == typeof(DateTimeOffset))
                return typeof(DateTime);
            return base.ResolveCompatibleType(type);
        }
    }
}
