/*
 * Describes a custom data type as an OpenAPI object schema. If the type has a base, the base is
 * expressed as an allOf reference to the base type's name. Each custom value becomes a property
 * whose schema comes from CreateReference on the factory that ModelFactory picks for that value's
 * data type handle. Title, description and collection handling come from the shared
 * OpenApiSchemaFactory base.
 */
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiCustomSchemaFactory : OpenApiSchemaFactory
{
    private readonly CustomDataType _customDataType;

    public OpenApiCustomSchemaFactory(CustomDataType customDataType, DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory) : base(dataTypeHandle, moduleInteraction, modelFactory)
    {
        _customDataType = customDataType;
    }

    protected override string DataTypeName => _customDataType.Name;

    protected override string DataTypeDescription => _customDataType.Custom.Description;

    protected override OpenApiSchema CreateSchema()
    {
        var schema = new OpenApiSchema
        {
            Title = DataTypeName,
            Type = OpenApiType.Object.Value<string>(),
            AllOf = _customDataType.BaseDataTypeKey.HasValue ? new[]
            {
                ModelFactory.OpenApi.CreateSchemaReference(ModuleInteraction.GetDataType(_customDataType.BaseDataTypeKey.Value).Name)
            } : null,
            Description = DataTypeDescription.ToNull()
        };

        foreach (var property in _customDataType.Custom.Values)
        {
            var propertySchema = GetSchema(property);
            // A null schema leaves the value out. Because the indexer assigns by key, a later
            // value with the same name replaces an earlier one.
            if (propertySchema is not null)
                schema.Properties[property.Name] = propertySchema;
        }

        return schema;
    }

    private OpenApiSchema GetSchema(ICustomTypeProperty property)
    {
        // The property's name and description become the title and description of the returned
        // schema.
        return ModelFactory.CreateSchemaFactory(ModuleInteraction.GetDataTypeHandle(property)).CreateReference(property.Name, property.Description);
    }
}
