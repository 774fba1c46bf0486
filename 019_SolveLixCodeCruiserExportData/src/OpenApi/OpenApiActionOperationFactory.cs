/*
 * Describes one server action as a single OpenAPI PUT operation for export. CreatePut asks the
 * module interaction for the service that hosts the action. It then fills the operation from three
 * builders: query parameters taken from the action's parameters, no request body, and a response
 * map whose success entry wraps the action's result type. The model factory supplies the schemas,
 * the references and the shared error responses.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using Microsoft.OpenApi.Models;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiActionOperationFactory : IOpenApiOperationFactory
{
    private readonly IActionImplementation _action;
    private readonly IModuleInteraction _moduleInteraction;
    private readonly IModelFactory _modelFactory;

    public OpenApiActionOperationFactory(IActionImplementation action, IModuleInteraction moduleInteraction,
        IModelFactory modelFactory)
    {
        _action = action;
        _moduleInteraction = moduleInteraction;
        _modelFactory = modelFactory;
    }

    /// <summary>
    /// Returns a one-element array of (path, method, operation), the tuple shape that
    /// OpenApiModelFactory.CreatePathItems groups by path.
    /// </summary>
    public IEnumerable<(string, OperationType, OpenApiOperation)> Create()
    {
        return new[] {CreatePut()};
    }

    private (string, OperationType, OpenApiOperation) CreatePut()
    {
        // The hosting service supplies both the route segment and the operationId prefix. For
        // example, service Name "OrderService", RouteName "orders" and action "Ship" give path
        // "/api/orders/Ship" and operationId "OrderService.Ship".
        var actionService = _moduleInteraction.GetServerActionService(_action);
        var operation = new OpenApiOperation
        {
            Summary = _action.Name, 
            Description = _action.Description.ToNull(),
            OperationId = $"{actionService.Name}.{_action.Name}", 
            Parameters = CreateParameters(), 
            RequestBody = CreateRequestBody(),
            Responses = CreateResponses()
        };
        return ($"/api/{actionService.RouteName}/{_action.Name}", OperationType.Put, operation);
    }

    private OpenApiResponses CreateResponses()
    {
        var responses = new OpenApiResponses();
        var response = OpenApiOperationResponse.Ok.Value<string>();

        // The success entry is a JSON object with four properties: Data typed from the action's
        // result, Type referencing the framework action-result schema, and free-text Message and
        // Details strings.
        responses[response] = new OpenApiResponse
        {
            Description = string.Format(Messages.ActionResponseDescription, _action.Name),
            Content =
            {
                [OpenApiContentMediaType.ApplicationJson.Value<string>()] = new OpenApiMediaType
                {
                    Schema = new OpenApiSchema
                    {
                        Title = string.Format(Messages.ActionResponseDescription, _action.Name),
                        Type = OpenApiType.Object.Value<string>(), 
                        Properties =
                        {
                            ["Data"] = CreateDataSchema(),
                            ["Type"] = _modelFactory.OpenApi.CreateSchemaReference(Framework.ActionResultSchema, null,
                                null),
                            ["Message"] = typeof(string).ToOpenApiSchema("Message", null),
                            ["Details"] = typeof(string).ToOpenApiSchema("Details", null)
                        }
                    }
                }
            }
        };


        // The not-found and internal-server-error entries come ready-made from the framework model
        // factory rather than being built here.
        response = OpenApiOperationResponse.NotFound.Value<string>();
        responses[response] = _modelFactory.Framework.CreateErrorNotFoundResponse();

        response = OpenApiOperationResponse.InternalServerError.Value<string>();
        responses[response] = _modelFactory.Framework.CreateErrorInternalServerErrorResponse();


        return responses;
    }

    private IList<OpenApiParameter> CreateParameters()
    {
        var parameters = new List<OpenApiParameter>();

        // Only parameters not flagged SendAsContent become query parameters, each referencing the
        // schema of its data type. Cast throws InvalidCastException if any parameter is not an
        // ActionImplementationParameter.
        foreach (var parameter in _action.Parameters.Cast<ActionImplementationParameter>()
                     .Where(p => p.SendAsContent == false))
        {
            var openApiParameter = _modelFactory.OpenApi.CreateParameter(parameter.Name,
                parameter.Description.ToNull(),
                _modelFactory.CreateSchemaFactory(parameter.DataType)
                    .CreateReference(null, null, null), ParameterLocation.Query);
            parameters.Add(openApiParameter);
        }

        return parameters;
    }

    /// <summary>
    /// Returning null means the PUT operation declares no request body.
    /// </summary>
    private OpenApiRequestBody CreateRequestBody() => null;

    private OpenApiSchema CreateDataSchema()
    {
        var schemaFactory = _modelFactory.CreateSchemaFactory(_action.ResultDataType);
        // When no schema factory exists for the result data type, Data falls back to an integer
        // schema carrying the response description. Otherwise it references the result type's
        // schema with the result description.
        if (schemaFactory == null)
            return typeof(int).ToOpenApiSchema("Data", string.Format(Messages.ActionResponseDescription, _action.Name));

        return schemaFactory.CreateReference("Data", string.Format(Messages.ActionResultDescription, _action.Name));
    }
}
