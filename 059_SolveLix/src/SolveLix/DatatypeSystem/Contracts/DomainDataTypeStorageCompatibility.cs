using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// Maps a data type key to the key it is stored as in SQL or exposed as in the OData contract;
    /// a key that needs no mapping maps to itself.
    /// </summary>
    public static class DomainDataTypeStorageCompatibility
    {
        /// <summary>
        /// File data is stored as a byte array and a file link as its base type (Int).
        /// </summary>
        public static Guid MapToSqlStorageGuid(Guid dataTypeGuid)
        {
            if (dataTypeGuid == DataTypeGuids.FileData) return DataTypeGuids.ByteArray;
            if (dataTypeGuid == DataTypeGuids.FileLink) return DataTypeExtensions.FileLinkType.BaseDataTypeKey ?? dataTypeGuid;
            return dataTypeGuid;
        }

        /// <summary>
        /// File data travels as binary in the contract.
        /// </summary>
        public static Guid MapToODataContractGuid(Guid dataTypeGuid) =>
            dataTypeGuid == DataTypeGuids.FileData ? DataTypeGuids.ByteArray : dataTypeGuid;

        /// <summary>
        /// True when the special type is stored in the same SQL type as the column's type.
        /// </summary>
        public static bool IsCompatibleStorage(Guid specialDataTypeKey, Guid columnDataTypeGuid) =>
            MapToSqlStorageGuid(specialDataTypeKey) == MapToSqlStorageGuid(columnDataTypeGuid);
    }
}
