using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

/// <summary>
/// Holds a CLR data type and its handle but builds nothing itself.
/// </summary>
internal sealed class OpenApiClrSchemaFactory : IOpenApiSchemaFactory
{
    private readonly ClrDataType _clrDataType;
    private readonly DataTypeHandle _dataTypeHandle;

    public OpenApiClrSchemaFactory(ClrDataType clrDataType, DataTypeHandle dataTypeHandle)
    {
        _clrDataType = clrDataType;
        _dataTypeHandle = dataTypeHandle;
    }
}
