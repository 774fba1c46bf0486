/*
 * Produces the OpenAPI operations exposed for one entity: a collection read, a read by key,
 * create, update and delete. Each operation is returned with its path and HTTP method. Each
 * operation is gated on the matching security permission, and request and response shapes come
 * from IModelFactory's OpenApi and OData helpers. The collection read sits on an OData route,
 * while the other four share one API route and differ by method.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources;
using SolveLix.Common;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiEntityOperationFactory : IOpenApiOperationFactory
{
    private readonly IEntity _entity;
    private readonly IModelFactory _modelFactory;

    public OpenApiEntityOperationFactory(IEntity entity, IModelFactory modelFactory)
    {
        _entity = entity;
        _modelFactory = modelFactory;
    }

    /// <summary>
    /// The result always has five entries in this fixed order. An operation whose permission is
    /// private appears as the default tuple, with a null path and a null operation, rather than
    /// being dropped.
    /// </summary>
    public IEnumerable<(string, OperationType, OpenApiOperation)> Create()
    {
        return new[]
        {
            CreateGet(),
            CreateGetByKey(),
            CreatePost(),
            CreatePut(),
            CreateDelete()
        };
    }

    private (string, OperationType, OpenApiOperation) CreateGet()
    {
        // IsPrivate yields a nullable bool, so only an explicit true suppresses the operation and
        // null counts as public. Read privacy hides both Get and GetByKey.
        if (_entity.IsPrivate(SecurityPermission.Read) == true)
            return default;

        // Parameters are the generic OData query parameters followed by the entity-specific ones,
        // and Union drops any that compare equal. The 200 response wraps the results in an
        // envelope with a nullable context URI, a nullable read-only count and a value array of
        // references to the entity's component.
        var operation = new OpenApiOperation
        {
            Summary = string.Format(Messages.GetOperationSummary, _entity.Name),
            OperationId = $"{_entity.Name}.Get",
            Parameters = _modelFactory.OData.CreateGetParameters()
              .Union(_modelFactory.OData.CreateGetParameters(_entity)).ToList(),
            Responses = new OpenApiResponses
            {
                [OpenApiOperationResponse.Ok.Value<string>()] = new()
                {
                    Description = Messages.GetResponseDescription,
                    Content =
                    {
                        [OpenApiContentMediaType.ApplicationJson.Value<string>()] = new OpenApiMediaType
                        {
                            Schema = new OpenApiSchema
                            {
                                Title = string.Format(Messages.GetResponseContentTitle, _entity.Name),
                                Type = OpenApiType.Object.Value<string>(),
                                Properties =
                                {
                                    [OData.ContextProperty] = typeof(string).ToOpenApiSchema(OData.ContextProperty, format: "uri", isNullable: true),
                                    [OData.CountProperty] = typeof(int).ToOpenApiSchema(OData.CountProperty, isNullable: true, isReadOnly: true),
                                    ["value"] = new OpenApiSchema
                                    {
                                        Title = "value",
                                        Type = OpenApiType.Array.Value<string>(),
                                        Items = _modelFactory.OpenApi.CreateSchemaReference(_entity.Name, _entity.Name)
                                    }
                                }
                            }
                        }
                    }
                },
                [OpenApiOperationResponse.Default.Value<string>()] = _modelFactory.OData.CreateErrorDefaultResponse()
            }
        };
        // For an entity named Order, this gives the path /odata/Order and the operation id
        // Order.Get.
        return ($"/odata/{_entity.Name}", OperationType.Get, operation);
    }

    private (string, OperationType, OpenApiOperation) CreateGetByKey()
    {
        if (_entity.IsPrivate(SecurityPermission.Read) == true)
            return default;

        // The key parameter comes first, followed by the entity's by-key OData parameters that are
        // not equal to it. Besides the 200 response carrying the entity's media type and the
        // default error, a 404 is declared.
        var operation = new OpenApiOperation
        {
            Summary = string.Format(Messages.GetByKeyOperationSummary, _entity.Name),
            OperationId = $"{_entity.Name}.GetByKey",
            Parameters = new[]
                {
                    _modelFactory.OpenApi.CreateKeyParameter(_entity)
                }
                .Union(_modelFactory.OData.CreateGetByKeyParameters(_entity)).ToList(),
            Responses = new OpenApiResponses
            {
                [OpenApiOperationResponse.Ok.Value<string>()] = new()
                {
                    Description = Messages.GetByKeyResponseDescription,
                    Content =
                    {
                        [OpenApiContentMediaType.ApplicationJson.Value<string>()] = _modelFactory.OpenApi.CreateMediaTypeReference(_entity.Name)
                    }
                },
                [OpenApiOperationResponse.NotFound.Value<string>()] = _modelFactory.OData.CreateErrorNotFoundResponse(),
                [OpenApiOperationResponse.Default.Value<string>()] = _modelFactory.OData.CreateErrorDefaultResponse()
            }
        };
        // GetByKey, Post, Put and Delete all use the same path, for example /OrderApi, so they are
        // told apart only by HTTP method.
        return ($"/{_entity.Name}Api", OperationType.Get, operation);
    }

    private (string, OperationType, OpenApiOperation) CreatePost()
    {
        // Create permission governs this operation, so an entity can be readable while its create
        // operation is omitted.
        if (_entity.IsPrivate(SecurityPermission.Create) == true)
            return default;

        // The body is required and references the entity's media type. The 200 response is built
        // from the entity and a POST-specific message.
        var operation = new OpenApiOperation
        {
            Summary = string.Format(Messages.PostOperationSummary, _entity.Name),
            OperationId = $"{_entity.Name}.Create",
            RequestBody = new OpenApiRequestBody
            {
                Description = Messages.PostRequestDescription,
                Content =
                {
                    [OpenApiContentMediaType.ApplicationJson.Value<string>()] = _modelFactory.OpenApi.CreateMediaTypeReference(_entity.Name)
                },
                Required = true
            },
            Responses = new OpenApiResponses
            {
                [OpenApiOperationResponse.Ok.Value<string>()] = _modelFactory.OData.CreateSuccessResponse(_entity, Messages.PostResponseDescription),
                [OpenApiOperationResponse.Default.Value<string>()] = _modelFactory.OData.CreateErrorDefaultResponse()
            }
        };
        return ($"/{_entity.Name}Api", OperationType.Post, operation);
    }

    private (string, OperationType, OpenApiOperation) CreatePut()
    {
        // Update permission controls PUT independently of the read and create checks.
        if (_entity.IsPrivate(SecurityPermission.Update) == true)
            return default;

        // This has the same body and response shape as POST; only the summary, the operation id
        // suffix Update and the messages differ.
        var operation = new OpenApiOperation
        {
            Summary = string.Format(Messages.PutOperationSummary, _entity.Name),
            OperationId = $"{_entity.Name}.Update",
            RequestBody = new OpenApiRequestBody
            {
                Description = Messages.PutRequestDescription,
                Content =
                {
                    [OpenApiContentMediaType.ApplicationJson.Value<string>()] = _modelFactory.OpenApi.CreateMediaTypeReference(_entity.Name)
                },
                Required = true
            },
            Responses = new OpenApiResponses
            {
                [OpenApiOperationResponse.Ok.Value<string>()] = _modelFactory.OData.CreateSuccessResponse(_entity, Messages.PutResponseDescription),
                [OpenApiOperationResponse.Default.Value<string>()] = _modelFactory.OData.CreateErrorDefaultResponse()
            }
        };
        return ($"/{_entity.Name}Api", OperationType.Put, operation);
    }

    private (string, OperationType, OpenApiOperation) CreateDelete()
    {
        // Delete permission gates removal.
        if (_entity.IsPrivate(SecurityPermission.Delete) == true)
            return default;

        // DELETE takes only the key parameter and declares no request body.
        var operation = new OpenApiOperation
        {
            Summary = string.Format(Messages.DeleteOperationSummary, _entity.Name),
            OperationId = $"{_entity.Name}.Delete",
            Parameters = new List<OpenApiParameter>
            {
                _modelFactory.OpenApi.CreateKeyParameter(_entity)
            },
            Responses = new OpenApiResponses
            {
                [OpenApiOperationResponse.Ok.Value<string>()] = _modelFactory.OData.CreateSuccessResponse(_entity, Messages.DeleteResponseDescription),
                [OpenApiOperationResponse.Default.Value<string>()] = _modelFactory.OData.CreateErrorDefaultResponse()
            }
        };
        return ($"/{_entity.Name}Api", OperationType.Delete, operation);
    }
}
