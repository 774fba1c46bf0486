using System;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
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
}
