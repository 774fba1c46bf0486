using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types;

internal static class DataTypeClassExtensions
{
    /// <summary>
    /// Class of the descriptor's type, told by the kind of the type and the handle's nullability.
    /// </summary>
    public static DataTypeClasses GetDataTypeClass(this DataTypeDescriptor descriptor)
    {
        var nullable = descriptor.Handle.IsNullable;
        switch (descriptor.Type)
        {
            case VoidDataType:
                return DataTypeClasses.Void;
            case ReportType:
                return DataTypeClasses.Report;
            case AdvDataType:
                return DataTypeClasses.Advanced;
            case FileDataType file:
                return file.Guid == DataTypeGuids.FileLink ? DataTypeClasses.FileLink : DataTypeClasses.FileData;
            case ClrDataType clr:
                return clr.Guid == DataTypeGuids.Object ? DataTypeClasses.Object : nullable ? DataTypeClasses.PrimitiveNullable : DataTypeClasses.Primitive;
            case EnumDataType:
                return nullable ? DataTypeClasses.EnumNullable : DataTypeClasses.Enum;
            case CustomDataType:
                return nullable ? DataTypeClasses.CustomNullable : DataTypeClasses.Custom;
            case IEntityKeyDataType key:
                return nullable ? DataTypeClasses.EntityKeyNullable : key.Entity switch
                {
                    IExternalSourceDataObject => DataTypeClasses.ExternalSourceDataObjectKey,
                    IDataQuery => DataTypeClasses.DataQueryKey,
                    _ => DataTypeClasses.DataObjectKey
                };
            case IEntityDataType entity:
                return entity.Entity switch
                {
                    IExternalSourceDataObject => DataTypeClasses.ExternalSourceDataObject,
                    IDataQuery => DataTypeClasses.DataQuery,
                    _ => DataTypeClasses.DataObject
                };
            default:
                return DataTypeClasses.None;
        }
    }
}
