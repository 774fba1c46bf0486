/*
 * Resolves data type handles and type code names for export templates through the wrapped Manager
 * of an IExportDataTypeManager. The persisted-entity and OData helpers follow one pattern. A typed
 * member is turned into a handle, and the handle's Guid is run through a
 * DomainDataTypeStorageCompatibility mapping. The name then comes from a rebuilt handle when the
 * Guid changed, or from the original handle otherwise.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Contracts
{
    public static class ExportDataTypeManagerExtensions
    {
        public static DataTypeHandle GetHandle(this IExportDataTypeManager manager, Guid guid, bool collection = false, bool isNullable = false)
        {
            return manager.Manager.GetHandle(guid, collection, isNullable);
        }

        public static DataTypeHandle GetHandle(this IExportDataTypeManager manager, IDataType dataType, bool collection = false, bool isNullable = false)
        {
            return manager.Manager.GetHandle(dataType, isNullable, collection);
        }

        public static string GetPersistedEntityPropertyTypeCodeName(this IExportDataTypeManager manager, ITyped member)
        {
            if (member == null)
            {
                return null;
            }

            // Any exception while resolving the member's handle or naming it falls back to the
            // member's own type code name, so this overload does not throw from those steps.
            try
            {
                return GetPersistedEntityPropertyTypeCodeName(manager, member.GetDataType(manager.Manager));
            }
            catch
            {
                return manager.GetTypeCodeName(member);
            }
        }

        public static string GetPersistedEntityPropertyTypeCodeName(this IExportDataTypeManager manager, DataTypeHandle handle)
        {
            // An empty handle has no Guid worth mapping and is named as it stands.
            if (handle.IsEmpty)
            {
                return manager.GetTypeCodeName(handle);
            }

            Guid mappedGuid = DomainDataTypeStorageCompatibility.MapToSqlStorageGuid(handle.Guid);
            if (mappedGuid == handle.Guid)
            {
                return manager.GetTypeCodeName(handle);
            }

            // Rebuilds the handle around the mapped Guid but keeps the collection and nullable
            // flags, so a nullable list of the original type stays a nullable list of the storage
            // type.
            return manager.GetTypeCodeName(manager.Manager.GetHandle(mappedGuid, handle.IsCollection, handle.IsNullable));
        }

        public static string GetODataQueryPropertyTypeCodeName(this IExportDataTypeManager manager, ITyped member)
        {
            if (member == null)
            {
                return null;
            }

            try
            {
                // Same fallback as the persisted-entity overload, but the handle is then mapped
                // with the OData contract mapping instead of the SQL storage one.
                return GetODataQueryPropertyTypeCodeName(manager, member.GetDataType(manager.Manager));
            }
            catch
            {
                return manager.GetTypeCodeName(member);
            }
        }

        public static string GetODataQueryPropertyTypeCodeName(this IExportDataTypeManager manager, DataTypeHandle handle)
        {
            if (handle.IsEmpty)
            {
                return manager.GetTypeCodeName(handle);
            }

            Guid mappedGuid = DomainDataTypeStorageCompatibility.MapToODataContractGuid(handle.Guid);
            if (mappedGuid == handle.Guid)
            {
                return manager.GetTypeCodeName(handle);
            }

            return manager.GetTypeCodeName(manager.Manager.GetHandle(mappedGuid, handle.IsCollection, handle.IsNullable));
        }
    }
}
