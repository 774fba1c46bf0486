/*
 * Builds an OpenAPI document from the module's public entities and actions. It draws on two
 * injected services and keeps no other state, so each Export builds a fresh document. Paths come
 * from one operation factory per entity or action. Component schemas merge two sources: schemas
 * for the data types gathered from entity fields and action signatures, and the OData and
 * framework schemas supplied by the model factory. Responses, parameters and a single OAuth2
 * security scheme complete the components.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal class OpenApiDocumentExport : IOpenApiDocumentExport
{
    private readonly IModuleInteraction _moduleInteraction;
    private readonly IModelFactory _modelFactory;

    private OpenApiComponents CreateComponents()
    {
        return new OpenApiComponents
               {
                   Schemas = CreateComponentsSchemes(),
                   Responses = CreateComponentsResponses(),
                   Parameters = CreateComponentsParameters(),
                   SecuritySchemes = CreateComponentsSecuritySchemes()
               };
    }

    /// <summary>
    /// Schemas are merged in a fixed order: data-type schemas first, then OData schemas, then
    /// framework schemas.
    /// </summary>
    private IDictionary<string, OpenApiSchema> CreateComponentsSchemes()
    {
        var components = new Dictionary<string, OpenApiSchema>();
        components.AddRange(CreateComponentsDataTypeSchemes());
        components.AddRange(_modelFactory.OData.CreateComponentsSchemes());
        components.AddRange(_modelFactory.Framework.CreateComponentsSchemes());
        return components;
    }

    private IDictionary<string, OpenApiSchema> CreateComponentsDataTypeSchemes()
    {
        // The HashSet folds handles it considers equal into one entry, so a type used by both an
        // entity and an action is turned into a schema only once.
        var dataTypeHandles = new HashSet<DataTypeHandle>();
        dataTypeHandles.AddRange(GetEntityDataTypes());
        dataTypeHandles.AddRange(GetActionDataTypes());

        // Keys are kept sorted, and Add throws if two handles produce the same key.
        IDictionary<string, OpenApiSchema> components = new SortedDictionary<string, OpenApiSchema>();
        foreach (var dataTypeHandle in dataTypeHandles)
        {
            var schema = _modelFactory
                         .CreateSchemaFactory(dataTypeHandle)
                         .Create(null, null, null, false, false);
            // A factory may return no schema, and such handles are skipped. The key is the schema
            // title plus the handle's nullable and array suffixes, so one type can appear under
            // several keys, for example "Order" and "Order.Nullable.Array".
            if (schema != null) components.Add(schema.Title.ToReferenceId(dataTypeHandle), schema);
        }

        return components;
    }

    /// <summary>
    /// Yields each public entity's own handle plus the handles of its fields' types. Only field
    /// types that are CLR types are left out; entity handles are never filtered. Union drops
    /// repeats.
    /// </summary>
    private IEnumerable<DataTypeHandle> GetEntityDataTypes()
    {
        return _moduleInteraction.GetPublicEntities()
                                .Select(entity => new DataTypeHandle(entity.Guid))
                                .Union(_moduleInteraction.GetPublicEntities()
                                                        .SelectMany(entity => entity.Fields)
                                                        .Select(field => _moduleInteraction.GetDataTypeHandle(field))
                                                        .Where(dataTypeHandle => !dataTypeHandle.IsClrType()));
    }

    private IEnumerable<DataTypeHandle> GetActionDataTypes()
    {
        var dataTypeHandles = new List<DataTypeHandle>();
        // For each action, parameter types and the result type are each expanded recursively. The
        // combined handles are expanded once more, and CLR types are dropped. Repeats across
        // actions stay in the list; the caller's HashSet removes them.
        foreach (var action in _moduleInteraction.GetPublicActions())
        {
            var handles = action.Parameters
                               .SelectMany(parameter =>
                                               _moduleInteraction.GetDataTypeHandlesRecursive(parameter.DataType))
                               .Union(_moduleInteraction.GetDataTypeHandlesRecursive(action.ResultDataType))
                               .SelectMany(dataTypeHandle =>
                                               _moduleInteraction.GetDataTypeHandlesRecursive(dataTypeHandle))
                               .Where(dataTypeHandle => !dataTypeHandle.IsClrType());
            dataTypeHandles.AddRange(handles);
        }

        return dataTypeHandles;
    }

    private OpenApiResponses CreateComponentsResponses()
    {
        var components = new OpenApiResponses();
        components.AddRange(_modelFactory.OData.CreateComponentsResponses());
        components.AddRange(_modelFactory.Framework.CreateComponentsResponses());
        return components;
    }

    private IDictionary<string, OpenApiParameter> CreateComponentsParameters()
    {
        var components = new Dictionary<string, OpenApiParameter>();
        components.AddRange(_modelFactory.OData.GetComponentsParameters());
        return components;
    }

    /// <summary>
    /// Publishes one OAuth2 scheme under the key "default" using the password flow. Its token
    /// endpoint is the module's API URL for "auth/token".
    /// </summary>
    private IDictionary<string, OpenApiSecurityScheme> CreateComponentsSecuritySchemes()
    {
        return new Dictionary<string, OpenApiSecurityScheme>
               {
                   ["default"] = new()
                                 {
                                     Type = SecuritySchemeType.OAuth2,
                                     Flows = new OpenApiOAuthFlows
                                             {
                                                 Password = new OpenApiOAuthFlow
                                                            {
                                                                TokenUrl = _moduleInteraction.GetApiUrl("auth/token")
                                                            }
                                             }
                                 }
               };
    }

    public OpenApiDocumentExport(IModuleInteraction moduleInteraction, IModelFactory modelFactory)
    {
        _moduleInteraction = moduleInteraction;
        _modelFactory = modelFactory;
    }

    public OpenApiDocument Export()
    {
        return CreateDocument();
    }

    /// <summary>
    /// The object initializer runs the builders in the listed order: info, servers, paths,
    /// components.
    /// </summary>
    private OpenApiDocument CreateDocument()
    {
        return new OpenApiDocument
               {
                   Info = CreateInfo(),
                   Servers = CreateServers(),
                   Paths = CreatePaths(),
                   Components = CreateComponents()
               };
    }

    /// <summary>
    /// A blank or whitespace description becomes null through ToNull, so no empty description is
    /// set.
    /// </summary>
    private OpenApiInfo CreateInfo()
    {
        return new OpenApiInfo
               {
                   Title = _moduleInteraction.ApplicationName,
                   Description = _moduleInteraction.Description.ToNull(),
                   Version = _moduleInteraction.DomainVersion.ToString()
               };
    }

    private OpenApiPaths CreatePaths()
    {
        // Entities and actions are cast to ISysObject so both kinds go through the same operation
        // factory. Each object can produce several operations, which SelectMany flattens into one
        // sequence.
        var operations = _moduleInteraction.GetPublicEntities()
                                           .Cast<ISysObject>()
                                           .Union(_moduleInteraction.GetPublicActions()
                                                                    .Cast<ISysObject>())
                                           .SelectMany(sysObject => _modelFactory.CreateOperationFactory(sysObject)
                                                                                 .Create());
        // The OpenApi factory groups the flat operations into (path, item) pairs.
        var pathItems = _modelFactory.OpenApi.CreatePathItems(operations);

        var paths = new OpenApiPaths();
        // Assigning through the indexer means a repeated path replaces the earlier item instead of
        // throwing.
        foreach (var pathItem in pathItems) paths[pathItem.Item1] = pathItem.Item2;
        return paths;
    }

    /// <summary>
    /// A single server entry whose URL is the module's API URL for "api", turned into a string.
    /// </summary>
    private IList<OpenApiServer> CreateServers()
    {
        return new List<OpenApiServer>
               {
                   new() { Url = _moduleInteraction.GetApiUrl("api").ToString() }
               };
    }
}
