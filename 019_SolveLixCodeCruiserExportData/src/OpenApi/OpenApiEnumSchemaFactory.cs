using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

/// <summary>
/// Supplies only the enum's name and description; the schema itself comes from CreateSchema.
/// </summary>
internal sealed class OpenApiEnumSchemaFactory : OpenApiSchemaFactory
{
    private readonly EnumDataType _enumDataType;

    public OpenApiEnumSchemaFactory(EnumDataType enumDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _enumDataType = enumDataType;
    }

    protected override string DataTypeName => _enumDataType.Enum.Name;

    protected override string DataTypeDescription => _enumDataType.Enum.Description;
}
