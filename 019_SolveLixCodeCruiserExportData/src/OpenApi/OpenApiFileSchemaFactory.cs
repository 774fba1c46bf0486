/*
 * Describes a file data type as a fixed object schema whose properties do not depend on the file
 * type itself. Only the title varies, taken from the file type's name, and the description is
 * always null.
 */
using System;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiFileSchemaFactory : OpenApiSchemaFactory
{
    private readonly FileDataType _fileDataType;

    public OpenApiFileSchemaFactory(FileDataType fileDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _fileDataType = fileDataType;
    }

    protected override string DataTypeName => _fileDataType.Name;

    protected override string DataTypeDescription => null;

    protected override OpenApiSchema CreateSchema()
    {
        // The five properties are hard-coded: an integer Id, FileName, a read-only long Length, a
        // DateTimeOffset CreateDate and UploadLink. None of them is marked nullable or required.
        return new OpenApiSchema
        {
            Title = DataTypeName,
            Type = OpenApiType.Object.Value<string>(),
            Properties =
            {
                ["Id"] = typeof(int).ToOpenApiSchema("Id"),
                ["FileName"] = typeof(string).ToOpenApiSchema("FileName"),
                ["Length"] = typeof(long).ToOpenApiSchema("Length", isReadOnly: true),
                ["CreateDate"] = typeof(DateTimeOffset).ToOpenApiSchema("CreateDate"),
                ["UploadLink"] = typeof(string).ToOpenApiSchema("UploadLink"),
            },
            Description = DataTypeDescription.ToNull()
        };
    }
}
