/*
 * Shared base for schema factories that publish a named component. CreateReference points callers
 * at that component, and Create builds either the type's own schema or, for a collection handle,
 * an array whose items reference the non-collection type. Subclasses supply the name, the
 * description and the concrete schema.
 */
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal abstract class OpenApiSchemaFactory : IOpenApiSchemaFactory
{
    protected readonly DataTypeHandle DataTypeHandle;
    protected readonly IModuleInteraction ModuleInteraction;
    protected readonly IModelFactory ModelFactory;

    protected OpenApiSchemaFactory(DataTypeHandle dataTypeHandle, IModuleInteraction moduleInteraction, IModelFactory modelFactory)
    {
        DataTypeHandle = dataTypeHandle;
        ModuleInteraction = moduleInteraction;
        ModelFactory = modelFactory;
    }

    protected abstract string DataTypeName { get; }

    protected abstract string DataTypeDescription { get; }

    public OpenApiSchema CreateReference(string title, string description, string? pattern = null, bool readOnly = false, bool writeOnly = false)
    {
        // The reference id is derived by ToReferenceId from both the type name and the handle, so
        // the same type can map to different ids depending on the handle's flags.
        return ModelFactory.OpenApi.CreateSchemaReference(DataTypeName.ToReferenceId(DataTypeHandle), title, description.ToNull(), pattern, readOnly, writeOnly);
    }

    /// <summary>
    /// A collection handle gives an array of references to its item type; otherwise the type's own schema.
    /// </summary>
    public OpenApiSchema Create(string title, string description, string? pattern = null, bool readOnly = false, bool writeOnly = false)
    {
        // A null title or description falls back to the type's own name or description. For a
        // non-collection handle, CreateSchema builds the schema from the subclass's own name and
        // description.
        return DataTypeHandle.IsCollection ? CreateCollectionSchema(title ?? DataTypeName, description ?? DataTypeDescription) : CreateSchema();
    }

    private OpenApiSchema CreateCollectionSchema(string title, string description)
    {
        // Items come from a fresh factory for the same handle without the collection flag, with
        // null title and description. For example, a list of Order becomes an array whose items
        // reference the Order component.
        return new OpenApiSchema
        {
            Title = title,
            Type = OpenApiType.Array.Value<string>(),
            Items = ModelFactory.CreateSchemaFactory(DataTypeHandle.AsNotCollection()).CreateReference(null, null),
            Description = description.ToNull()
        };
    }

    protected abstract OpenApiSchema CreateSchema();
}
