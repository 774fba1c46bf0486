using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

/// <summary>
/// Questions about data types that need the model's own types (enumerations, entities).
/// </summary>
public static class DataTypeManagerExtensions
{
    private static readonly Type[] EnumBaseTypes =
    {
        typeof(string), typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong)
    };

    public static bool IsEnum(this IDataType dataType) => dataType is EnumDataType;

    public static bool IsEnum(this IDataTypeManager manager, Guid dataTypeKey) => manager.GetDataType(dataTypeKey).IsEnum();

    /// <summary>
    /// True when the member's type is an entity of an external source.
    /// </summary>
    public static bool IsDataTypeExternalSourceEntity(this IDataTypeManager manager, ITyped member) => manager.GetDataType(member) is ExternalSourceDataObjectDataType;

    /// <summary>
    /// Only text values (string, char) compare with or without case.
    /// </summary>
    public static bool IsSupportCaseSensitivity(this IDataType dataType) => dataType != null && DataTypeExtensions.IsCaseSensitiveAware(dataType.Guid);

    /// <summary>
    /// An enumeration's values are constants of text or of an integral type.
    /// </summary>
    public static bool IsEnumTypeBase(this ClrDataType dataType) => EnumBaseTypes.Contains(dataType.ClrType);

    /// <summary>
    /// The entity a member's data type stands for (a navigation property's related data object);
    /// null for a member of any other type.
    /// </summary>
    public static IEntity ResolveMemberTypeEntity(this IDataTypeManager manager, ITyped member) => (manager.GetDataType(member) as IEntityDataType)?.Entity;

    /// <summary>
    /// Class of the descriptor's type, told by the kind of the type and the handle's nullability.
    /// </summary>
    public static DataTypeClasses GetDataTypeClass(this DataTypeDescriptor descriptor)
    {
        var nullable = descriptor.Handle.IsNullable;
        return descriptor.Type switch
        {
            VoidDataType => DataTypeClasses.Void,
            ReportType => DataTypeClasses.Report,
            AdvDataType => DataTypeClasses.Advanced,
            FileDataType file => file.Guid == DataTypeGuids.FileLink ? DataTypeClasses.FileLink : DataTypeClasses.FileData,
            ClrDataType clr => clr.Guid == DataTypeGuids.Object ? DataTypeClasses.Object : nullable ? DataTypeClasses.PrimitiveNullable : DataTypeClasses.Primitive,
            EnumDataType => nullable ? DataTypeClasses.EnumNullable : DataTypeClasses.Enum,
            CustomDataType => nullable ? DataTypeClasses.CustomNullable : DataTypeClasses.Custom,
            IEntityKeyDataType key => key.Entity switch
            {
                IExternalSourceDataObject => nullable ? DataTypeClasses.ExternalSourceDataObjectKeyNullable : DataTypeClasses.ExternalSourceDataObjectKey,
                IDataQuery => nullable ? DataTypeClasses.DataQueryKeyNullable : DataTypeClasses.DataQueryKey,
                _ => nullable ? DataTypeClasses.DataObjectKeyNullable : DataTypeClasses.DataObjectKey
            },
            IEntityDataType entity => entity.Entity switch
            {
                IExternalSourceDataObject => DataTypeClasses.ExternalSourceDataObject,
                IDataQuery => DataTypeClasses.DataQuery,
                _ => DataTypeClasses.DataObject
            },
            _ => DataTypeClasses.None
        };
    }
}
