/*
 * Supplies the entities of an EDM model resource named "EdmModel" and maps each property to the
 * EDM type name written for it. GetModelType answers file link and file data keys directly.
 * Otherwise it resolves the property's data type: an enum is replaced by its base type, and the
 * type is switched to its OData contract equivalent when DomainDataTypeStorageCompatibility maps
 * it to a different guid. The CLR type it ends up with is turned into an "Edm." name. A type that
 * does not resolve to a CLR data type raises an exception naming the type and the property.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Domain.OData
{
    [XmlResourceExportImportFormat]
    public class XmlEdmModelExport : NamedTextTransformExportData
    {
        public XmlEdmModelExport(IReadOnlyCollection<IEntityExport> objects) : base("EdmModel")
        {
            Objects = objects;
        }

        public IReadOnlyCollection<IEntityExport> Objects { get; private set; }

        public string GetModelType(IObjectPropertyExport property, IExportDataTypeManager typesManager)
        {
            if (property.DataTypeKey == DataTypeGuids.FileLink)
            {
                return "Files.FileLink";
            }
            else if (property.DataTypeKey == DataTypeGuids.FileData)
            {
                return "Edm.Binary";
            }

            var manager = typesManager.Manager;
            var handle = property.GetDataType(manager);

            var dt = ResolveODataContractClrType(manager, handle);

            if (dt == null)
            {
                var selectedType = manager.GetDataType(handle);
                // selectedType comes from the original handle, so the message names the type the
                // property declared, not the mapped one.
                throw new Exception($"Unknown clr type for OData export: {selectedType.Name} ({selectedType.Guid}), property '{property.CodeName}'.");
            }

            var clrType = dt.ClrType;
            if (clrType == typeof(DateTime))
            {
                // DateTime is widened here, so it is written as Edm.DateTimeOffset.
                clrType = typeof(DateTimeOffset);
            }

            if (clrType == typeof(byte[]))
            {
                return "Edm.Binary";
            }

            return MapClrTypeToEdmPrimitive(clrType);
        }

        static string MapClrTypeToEdmPrimitive(Type type)
        {
            if (type == typeof(TimeSpan))
            {
                return "Edm.String";
            }

            // Uses the short CLR name: Int32 gives Edm.Int32, and DateTimeOffset gives
            // Edm.DateTimeOffset.
            return "Edm." + type.Name;
        }

        static ClrDataType ResolveODataContractClrType(IDataTypeManager manager, DataTypeHandle dataTypeHandle)
        {
            // Enums are unwrapped first, so the contract mapping below applies to the enum's base
            // type.
            dataTypeHandle = UnwrapEnumHandle(manager, dataTypeHandle);

            var dataType = manager.GetDataType(dataTypeHandle);
            var odataContractGuid = DomainDataTypeStorageCompatibility.MapToODataContractGuid(dataType.Guid);
            if (odataContractGuid != dataType.Guid)
            {
                // The collection and nullable flags of the incoming handle carry over to the
                // mapped type.
                dataTypeHandle = manager.GetHandle(odataContractGuid, dataTypeHandle.IsCollection, dataTypeHandle.IsNullable);
                dataType = manager.GetDataType(dataTypeHandle);
            }

            // Gives null for a data type that is not a ClrDataType, and GetModelType turns that
            // null into an exception.
            return dataType as ClrDataType;
        }

        static DataTypeHandle UnwrapEnumHandle(IDataTypeManager manager, DataTypeHandle dataTypeHandle)
        {
            var dataType = manager.GetDataType(dataTypeHandle);
            if (dataType.IsEnum())
            {
                var enumType = (EnumDataType)dataType;
                // Swaps the enum for its base data type and keeps the collection and nullable
                // flags.
                return manager.GetHandle(enumType.Enum.BaseDataTypeKey, dataTypeHandle.IsCollection, dataTypeHandle.IsNullable);
            }

            return dataTypeHandle;
        }
    }
}
