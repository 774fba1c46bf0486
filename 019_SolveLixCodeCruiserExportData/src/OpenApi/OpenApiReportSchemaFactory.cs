/*
 * Describes a report type as a bare object schema that carries only its name as the title. It
 * declares no properties and its description is always null.
 */
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiReportSchemaFactory : OpenApiSchemaFactory
{
    private readonly ReportType _reportDataType;

    public OpenApiReportSchemaFactory(ReportType reportDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _reportDataType = reportDataType;
    }

    protected override string DataTypeName => _reportDataType.Name;

    protected override string DataTypeDescription => null;

    /// <summary>
    /// Because no properties are declared, consumers see a report only as an untyped object.
    /// </summary>
    protected override OpenApiSchema CreateSchema()
    {
        return new OpenApiSchema
        {
            Title = DataTypeName,
            Type = OpenApiType.Object.Value<string>(),
            Description = DataTypeDescription.ToNull()
        };
    }
}
