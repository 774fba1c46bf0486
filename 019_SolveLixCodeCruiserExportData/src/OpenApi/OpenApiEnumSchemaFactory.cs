/*
 * Describes an enum data type as its base CLR type's schema restricted to the constant values of
 * the enum's members. Name, description and collection handling come from the shared
 * OpenApiSchemaFactory base.
 */
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiEnumSchemaFactory : OpenApiSchemaFactory
{
    private readonly EnumDataType _enumDataType;

    public OpenApiEnumSchemaFactory(EnumDataType enumDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _enumDataType = enumDataType;
    }

    protected override string DataTypeName => _enumDataType.Enum.Name;

    protected override string DataTypeDescription => _enumDataType.Enum.Description;

    /// <summary>
    /// The enum's base CLR type restricted to the constant values of its members.
    /// </summary>
    protected override OpenApiSchema CreateSchema()
    {
        // If the base key does not resolve to a ClrDataType, including a null result, `as` yields
        // null and the schema falls back to string.
        var baseType = (ModuleInteraction.GetDataType(_enumDataType.Enum.BaseDataTypeKey) as ClrDataType)?.ClrType ?? typeof(string);
        // The enum's own name and description become the title and description, nullability
        // follows the handle, and the member constants become the allowed values in declaration
        // order.
        return baseType.ToOpenApiSchema(DataTypeName, DataTypeDescription, isNullable: DataTypeHandle.IsNullable, values: _enumDataType.Enum.Values.Select(value => value.ConstantValue).ToList());
    }
}
