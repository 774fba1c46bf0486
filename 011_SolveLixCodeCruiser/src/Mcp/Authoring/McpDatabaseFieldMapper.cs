/*
 * Brings a property's database field settings in line with its special data type. Apply first
 * resolves the data type that is actually stored: enums and file links use their base type, and
 * file data uses a byte array. It then picks a routine by the field's platform name and concrete
 * settings class. Each routine copies nullability for value types and picks a SQL type from that
 * platform's descriptor table. PostgreSQL also fills in default length, precision and scale, MSSQL
 * sets a descriptor index, and MySQL and Oracle share one generic helper.
 * RepairEntityFieldSqlTypes runs Apply over the plain properties of one entity or of all entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Types;
using SolveLix.Database.MySQL;
using SolveLix.Database.MySQL.Helper;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.MySQL.Types;
using SolveLix.Database.Objects;
using SolveLix.Database.Oracle;
using SolveLix.Database.Oracle.Helper;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Types;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Helper;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class McpDatabaseFieldMapper
{
    /// <summary>
    /// Returns without changes when the property has no database mapping or no special type. When
    /// no platform branch matches, the field is left untouched.
    /// </summary>
    public static void Apply(Module module, PlainDataObjectProperty property)
    {
        if (property.DatabaseMapping is not { } field || property.SpecialDataType is not { } specialType)
        {
            return;
        }

        // The handle is always requested with nullable: true, and the platform routines copy this
        // handle's IsNullable onto value-type fields.
        var dbHandle = ResolveDatabaseDataTypeHandle(module.GetTypesManager(), specialType, nullable: true);
        // A branch runs only when the platform name matches, compared case-insensitively, and the
        // settings object is of that platform's class. A name match on a different settings class
        // falls through to the next check.
        if (string.Equals(field.Platform.Name, PostgreSQLPlatformManager.Platform.Name, StringComparison.OrdinalIgnoreCase) &&
            field is PostgreSQLFieldSettings pgField)
        {
            ApplyPostgreSql(pgField, dbHandle, specialType);
            return;
        }

        if (string.Equals(field.Platform.Name, MSSQLPlatformManager.Platform.Name, StringComparison.OrdinalIgnoreCase) &&
            field is MSSQLFieldSettings msField)
        {
            ApplyMsSql(msField, dbHandle);
            return;
        }

        if (string.Equals(field.Platform.Name, MySQLPlatformManager.Platform.Name, StringComparison.OrdinalIgnoreCase) &&
            field is MySQLFieldSettings myField)
        {
            ApplyMySql(myField, dbHandle, specialType);
            return;
        }

        if (string.Equals(field.Platform.Name, OraclePlatformManager.Platform.Name, StringComparison.OrdinalIgnoreCase) &&
            field is OracleFieldSettings oracleField)
        {
            ApplyOracle(oracleField, dbHandle, specialType);
        }
    }

    /// <summary>
    /// Re-derive database SQL type metadata for an existing entity.
    /// </summary>
    public static void RepairEntityFieldSqlTypes(Module module, string? entityName = null)
    {
        // A null or whitespace entityName repairs every entity. Otherwise each entity whose name
        // matches case-insensitively is repaired.
        foreach (var entity in module.DataObjects)
        {
            if (!string.IsNullOrWhiteSpace(entityName) &&
                !string.Equals(entity.Name, entityName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            foreach (var property in entity.GetPlainProperties())
            {
                // Properties named Id in any casing are skipped, so their settings stay as they
                // are.
                if (string.Equals(property.Name, "Id", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                Apply(module, property);
            }
        }
    }

    /// <summary>
    /// Enum types and FileLink are replaced by the handle of the descriptor's BaseDataTypeKey, and
    /// a missing base key throws MissingBaseDataType. FileData becomes ByteArray. Every other type
    /// keeps its own handle, so for an enum the result is its base type's handle.
    /// </summary>
    private static DataTypeHandle ResolveDatabaseDataTypeHandle(IDataTypeManager typesManager, Guid specialType, bool nullable)
    {
        var handle = typesManager.GetHandle(specialType, isNullable: nullable);
        var descriptor = typesManager.GetDataTypeDescriptor(handle);
        var type = descriptor.Type;
        if (type.IsEnum() || specialType == DataTypeGuids.FileLink)
        {
            if (type.BaseDataTypeKey is not { } baseDataTypeKey)
            {
                throw new McpToolException("MissingBaseDataType", $"Type '{descriptor.DisplayName}' has no database base type.", new { typeId = specialType });
            }

            return typesManager.GetHandle(baseDataTypeKey, isNullable: nullable);
        }

        if (specialType == DataTypeGuids.FileData)
        {
            return typesManager.GetHandle(DataTypeGuids.ByteArray, isNullable: nullable);
        }

        return handle;
    }

    private static void ApplyPostgreSql(PostgreSQLFieldSettings field, DataTypeHandle dbHandle, Guid specialType)
    {
        var dataTypeGuid = dbHandle.Guid;
        // A null stored length counts as 0 in the defaulting below.
        var length = field.Length ?? 0;
        var precision = field.Precision;
        var scale = field.Scale;
        // Decimal keeps any stored precision and scale and fills in 18 and 2 only where they are
        // null. String turns a non-positive length into 255, for example 0 becomes 255. Char
        // always uses length 1.
        if (dataTypeGuid == DataTypeGuids.Decimal)
        {
            precision ??= 18;
            scale ??= 2;
        }
        else if (dataTypeGuid == DataTypeGuids.String)
        {
            length = length > 0 ? length : 255;
        }
        else if (dataTypeGuid == DataTypeGuids.Char)
        {
            length = 1;
        }

        var preferredTypeName = GetPostgreSqlPreferredTypeName(dataTypeGuid, specialType);
        var descriptor = FindPostgreSqlDescriptor(dataTypeGuid, length, precision, scale, preferredTypeName);
        var clrType = dbHandle.GetClrDataType();

        // Nullability is copied only for value-type CLR types, and reference-type fields keep
        // their existing Nullable flag.
        if (clrType is not null && clrType.IsValueType())
        {
            field.Nullable = dbHandle.IsNullable;
        }

        field.Precision = precision;
        field.Scale = scale;
        // Length is written only when the chosen descriptor has a length. A non-positive length is
        // stored as 255, and any other length is stored unchanged.
        if (descriptor.HasLength)
        {
            field.Length = length <= 0 ? (descriptor.HasLength ? 255 : null) : length;
        }

        // SqlType is reassigned when the name differs, ignoring case, or when the field's first
        // data type is not the resolved type.
        if (!string.Equals(field.SqlType, descriptor.TypeName, StringComparison.OrdinalIgnoreCase) ||
            field.GetDataTypes().First().Guid != dataTypeGuid)
        {
            field.SqlType = descriptor.TypeName;
        }
    }

    /// <summary>
    /// When the special type differs from the resolved storage type, a fixed name is returned:
    /// integer for FileLink and FileData, smallint otherwise, which covers enums. A null return
    /// means FindPostgreSqlDescriptor matches by data type alone.
    /// </summary>
    private static string? GetPostgreSqlPreferredTypeName(Guid dataTypeGuid, Guid specialType)
    {
        if (specialType != dataTypeGuid)
        {
            if (specialType == DataTypeGuids.FileLink)
            {
                return "integer";
            }

            if (specialType == DataTypeGuids.FileData)
            {
                return "integer";
            }

            return "smallint";
        }

        if (dataTypeGuid == DataTypeGuids.String)
        {
            return "character varying";
        }

        if (dataTypeGuid == DataTypeGuids.Int)
        {
            return "integer";
        }

        if (dataTypeGuid == DataTypeGuids.Long)
        {
            return "bigint";
        }

        // Byte and SByte map to smallint. The unsigned types map to the next wider signed name, so
        // UShort and UInt map to integer and ULong maps to bigint.
        if (dataTypeGuid == DataTypeGuids.Short || dataTypeGuid == DataTypeGuids.Byte || dataTypeGuid == DataTypeGuids.SByte)
        {
            return "smallint";
        }

        if (dataTypeGuid == DataTypeGuids.UInt || dataTypeGuid == DataTypeGuids.UShort)
        {
            return "integer";
        }

        if (dataTypeGuid == DataTypeGuids.ULong)
        {
            return "bigint";
        }

        if (dataTypeGuid == DataTypeGuids.Decimal)
        {
            return "numeric";
        }

        if (dataTypeGuid == DataTypeGuids.Double)
        {
            return "double precision";
        }

        if (dataTypeGuid == DataTypeGuids.Float)
        {
            return "real";
        }

        if (dataTypeGuid == DataTypeGuids.Bool)
        {
            return "boolean";
        }

        if (dataTypeGuid == DataTypeGuids.DateTime)
        {
            return "timestamp";
        }

        if (dataTypeGuid == DataTypeGuids.DateTimeOffset)
        {
            return "timestamp with time zone";
        }

        if (dataTypeGuid == DataTypeGuids.TimeSpan)
        {
            return "interval";
        }

        if (dataTypeGuid == DataTypeGuids.Guid)
        {
            return "uuid";
        }

        if (dataTypeGuid == DataTypeGuids.ByteArray)
        {
            return "bytea";
        }

        if (dataTypeGuid == DataTypeGuids.Char)
        {
            return "character";
        }

        return null;
    }

    /// <summary>
    /// The search first looks for a descriptor with the preferred name that supports the storage
    /// guid for the given length, precision and scale. When the storage guid differs from the data
    /// type, a name-only match is accepted next. After that comes the first descriptor in table
    /// order that supports the storage guid.
    /// </summary>
    private static SolveLix.Database.PostgreSQL.Types.SystemTypeDescriptor FindPostgreSqlDescriptor(
        Guid dataTypeGuid,
        int length,
        byte? precision,
        sbyte? scale,
        string? preferredTypeName)
    {
        var descriptors = PostgreSQLHelper.Types.Descriptors;
        var lookupGuid = DomainDataTypeStorageCompatibility.MapToSqlStorageGuid(dataTypeGuid);
        if (!string.IsNullOrWhiteSpace(preferredTypeName))
        {
            var preferred = descriptors.FirstOrDefault(d =>
                string.Equals(d.TypeName, preferredTypeName, StringComparison.OrdinalIgnoreCase) &&
                d.GetDataTypes(length, precision, scale).Any(dt => dt == lookupGuid));
            if (preferred is not null)
            {
                return preferred;
            }

            if (lookupGuid != dataTypeGuid)
            {
                var byName = descriptors.FirstOrDefault(d =>
                    string.Equals(d.TypeName, preferredTypeName, StringComparison.OrdinalIgnoreCase));
                if (byName is not null)
                {
                    return byName;
                }
            }
        }

        var match = descriptors.FirstOrDefault(d => d.GetDataTypes(length, precision, scale).Any(dt => dt == lookupGuid));
        if (match is not null)
        {
            return match;
        }

        // Char retries as String with length 1 and the name character. The retry cannot loop,
        // because the second call passes String, not Char.
        if (dataTypeGuid == DataTypeGuids.Char)
        {
            return FindPostgreSqlDescriptor(DataTypeGuids.String, 1, precision, scale, preferredTypeName: "character");
        }

        // The call reaches this line when no descriptor supports the storage guid and the type is
        // not Char.
        throw new McpToolException("SqlTypeMappingNotFound", $"No PostgreSQL sql type maps to datatype '{dataTypeGuid:D}'.", new { dataTypeGuid, lookupGuid });
    }

    /// <summary>
    /// Only the nullability and SqlTypeIndex are updated here, and length, precision and scale are
    /// not touched.
    /// </summary>
    private static void ApplyMsSql(MSSQLFieldSettings field, DataTypeHandle dbHandle)
    {
        var dataTypeGuid = dbHandle.Guid;
        var lookupGuid = DomainDataTypeStorageCompatibility.MapToSqlStorageGuid(dataTypeGuid);
        var clrType = dbHandle.GetClrDataType();
        if (clrType is not null && clrType.IsValueType())
        {
            field.Nullable = dbHandle.IsNullable;
        }

        // The existing index is kept when its descriptor already lists the resolved guid.
        // Otherwise the first descriptor supporting the storage guid is chosen, and First throws
        // if there is none.
        if (!field.Descriptor.DataTypes.Any(dt => dt == dataTypeGuid))
        {
            field.SqlTypeIndex = SQLServerHelper.Types.Descriptors
                .First(d => d.DataTypes.Any(dt => dt == lookupGuid))
                .Id;
        }
    }

    private static void ApplyMySql(MySQLFieldSettings field, DataTypeHandle dbHandle, Guid specialType)
    {
        // The data-type lambda reads the field's current length, precision and scale each time it
        // is evaluated, and subtypes are included.
        ApplySqlTypeFromDescriptors(
            field,
            dbHandle,
            MySQLHelper.Types.Descriptors,
            d => d.GetDataTypes(field.Length ?? 0, field.Precision, field.Scale, includeSubtypes: true),
            d => d.TypeName,
            v => field.SqlType = v);
    }

    private static void ApplyOracle(OracleFieldSettings field, DataTypeHandle dbHandle, Guid specialType)
    {
        ApplySqlTypeFromDescriptors(
            field,
            dbHandle,
            OracleHelper.Types.Descriptors,
            d => d.GetDataTypes(field.Length ?? 0, field.Precision, field.Scale, includeSubtypes: true),
            d => d.TypeName,
            v => field.SqlType = v);
    }

    /// <summary>
    /// Shared by MySQL and Oracle. The setter and the two accessors let one routine serve
    /// descriptor types that have no common interface.
    /// </summary>
    private static void ApplySqlTypeFromDescriptors<TDescriptor>(
        IDatabaseFieldSettings field,
        DataTypeHandle dbHandle,
        IEnumerable<TDescriptor> descriptors,
        Func<TDescriptor, IEnumerable<Guid>> getDataTypes,
        Func<TDescriptor, string> getTypeName,
        Action<string?> setSqlType)
    {
        var dataTypeGuid = dbHandle.Guid;
        var clrType = dbHandle.GetClrDataType();
        if (clrType is not null && clrType.IsValueType())
        {
            // Only the four known settings classes get nullability copied, and any other
            // IDatabaseFieldSettings is left as it is.
            switch (field)
            {
                case PostgreSQLFieldSettings pgField:
                    pgField.Nullable = dbHandle.IsNullable;
                    break;
                case MSSQLFieldSettings msField:
                    msField.Nullable = dbHandle.IsNullable;
                    break;
                case MySQLFieldSettings myField:
                    myField.Nullable = dbHandle.IsNullable;
                    break;
                case OracleFieldSettings oracleField:
                    oracleField.Nullable = dbHandle.IsNullable;
                    break;
            }
        }

        var lookupGuid = DomainDataTypeStorageCompatibility.MapToSqlStorageGuid(dataTypeGuid);
        // Nothing changes when the field's first data type already equals the resolved guid and no
        // storage mapping applies.
        if (field.GetDataTypes().First().Guid == dataTypeGuid && lookupGuid == dataTypeGuid)
        {
            return;
        }

        // The first matching descriptor in table order wins, and First throws when no descriptor
        // supports the storage guid.
        var descriptor = descriptors.First(d => getDataTypes(d).Any(dt => dt == lookupGuid));
        setSqlType(getTypeName(descriptor));
    }
}
