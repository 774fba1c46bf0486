/*
 * Produces the OData-specific parts of the OpenAPI document: shared query parameters, OData error
 * schemas and responses, per-entity query parameters and a wrapped success response.
 * GetComponentsParameters registers $count, $expand, $filter, $search, $skip and $top under keys
 * of the form OData.<value>. CreateGetParameters and CreateGetByKeyParameters then point at those
 * keys by reference instead of repeating them. $select and $orderby are built inline because their
 * accepted values come from an entity's readable fields. Error responses likewise reference
 * schemas that CreateComponentsSchemes registers under the same names, so both component sets must
 * be added for the references to resolve.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
    internal sealed class ODataModelFactory : IODataModelFactory
    {
        /// <summary>
        /// Builds the parameters, responses and references used here; the class holds no other
        /// state.
        /// </summary>
        private readonly IOpenApiModelFactory _openApiModelFactory;

        public ODataModelFactory(IOpenApiModelFactory openApiModelFactory)
        {
            _openApiModelFactory = openApiModelFactory;
        }

        public IDictionary<string, OpenApiParameter> GetComponentsParameters()
        {
            // Each key is "OData." plus the parameter value, and each name is "$" plus the same
            // value, so for a value v the entry OData.v describes the query parameter $v.
            // CreateGetByKeyParameters and CreateGetParametersReferences build their references
            // from the same key pattern, so a renamed key must change in all three places.
            Dictionary<string, OpenApiParameter> parameters = new Dictionary<string, OpenApiParameter>();

            // Add OData parameters
            // $count
            string countParameterKey = $"OData.{ODataParameter.Count.Value()}";
            // $count is typed as bool, while $filter and $search are typed as string; none of
            // these three passes an explicit location or flags.
            parameters[countParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Count.Value()}",
                                                    Messages.ODataCountParameterDescription,
                                                    typeof(bool));

            // $expand
            string expandParameterKey = $"OData.{ODataParameter.Expand.Value()}";
            // $expand is the only shared parameter given an explicit query location, positional
            // flags and an accepted-value list, and that list holds just "*".
            parameters[expandParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Expand.Value()}",
                                                    Messages.ODataExpandParameterDescription,
                                                    typeof(string),
                                                    ParameterLocation.Query,
                                                    false,
                                                    true,
                                                    acceptedValues: new [] { "*" }.AsEnumerable());

            // $filter
            string filterParameterKey = $"OData.{ODataParameter.Filter.Value()}";
            parameters[filterParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Filter.Value()}",
                                                    Messages.ODataFilterParameterDescription,
                                                    typeof(string));

            // $search
            string searchParameterKey = $"OData.{ODataParameter.Search.Value()}";
            parameters[searchParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Search.Value()}",
                                                    Messages.ODataSearchParameterDescription,
                                                    typeof(string));

            // $skip
            string skipParameterKey = $"OData.{ODataParameter.Skip.Value()}";
            // $skip and $top are both registered as optional, so list requests described with
            // them may leave out paging values.
            parameters[skipParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Skip.Value()}",
                                                    Messages.ODataSkipParameterDescription,
                                                    typeof(int),
                                                    isRequired: false);

            // $top
            string topParameterKey = $"OData.{ODataParameter.Top.Value()}";
            parameters[topParameterKey] = _openApiModelFactory.CreateParameter(
                                                    $"${ODataParameter.Top.Value()}",
                                                    Messages.ODataTopParameterDescription,
                                                    typeof(int),
                                                    isRequired: false);

            return parameters;
        }

        public OpenApiResponses CreateComponentsResponses()
        {
            // Each response is keyed by the name of the schema its JSON body references;
            // CreateErrorNotFoundResponse and CreateErrorDefaultResponse return references to
            // these keys.
            OpenApiResponses response = new OpenApiResponses();

            // Not Found response
            response[OData.ErrorNotFoundSchema] = _openApiModelFactory.CreateResponse(
                Messages.ODataErrorNotFoundResponseDescription,
                OpenApiContentMediaType.ApplicationJson.Value(),
                _openApiModelFactory.CreateSchemaReference(OData.ErrorNotFoundSchema, OData.ErrorNotFoundSchema)
            );

            // Error (Default) response
            response[OData.ErrorDefaultSchema] = _openApiModelFactory.CreateResponse(
                Messages.ODataErrorDefaultResponseDescription,
                OpenApiContentMediaType.ApplicationJson.Value(),
                _openApiModelFactory.CreateSchemaReference(OData.ErrorDefaultSchema, OData.ErrorDefaultSchema)
            );

            return response;
        }

        public IDictionary<string, OpenApiSchema> CreateComponentsSchemes()
        {
            // The not-found schema has no shape of its own: it is a reference to the main error
            // schema carrying the not-found description, so not-found bodies have the same fields
            // as the main error object.
            Dictionary<string, OpenApiSchema> schemes = new Dictionary<string, OpenApiSchema>()
            {
                [OData.ErrorNotFoundSchema] = _openApiModelFactory.CreateSchemaReference(OData.ErrorMainSchema, OData.ErrorMainSchema, Messages.ODataErrorNotFoundSchemaDescription)
            };

            // Add ErrorResponse type
            string schemaErrorResponse = OData.ErrorDefaultSchema;
            // The default error body is an object whose single required property, error,
            // references the main error schema, so errors arrive nested one level under "error".
            schemes[schemaErrorResponse] = new OpenApiSchema()
            {
                Required = new HashSet<string>()
                {
                    "error"
                },
                Title = OData.ErrorDefaultSchema,
                Type = OpenApiType.Object.Value(),
                Properties = new Dictionary<string, OpenApiSchema>()
                {
                    ["error"] = _openApiModelFactory.CreateSchemaReference(OData.ErrorMainSchema, OData.ErrorMainSchema, Messages.ODataErrorMainSchemaDescription)
                },
                Description = Messages.ODataErrorDefaultSchemaDescription
            };

            // Add Error type
            string schemaError = OData.ErrorMainSchema;
            // The main error requires code and message, and target is optional. details is an
            // array of references to the detail schema registered below, and innererror is an
            // object with no declared properties. The Properties initializer adds entries into the
            // dictionary the schema object already holds rather than assigning a new one.
            schemes[schemaError] = new OpenApiSchema()
            {
                Required = new HashSet<string>()
                {
                    "code",
                    "message"
                },
                Title = OData.ErrorMainSchema,
                Type = OpenApiType.Object.Value(),
                Properties =
                {
                    ["code"] = typeof(string).ToOpenApiSchema("code"),
                    ["message"] = typeof(string).ToOpenApiSchema("message"),
                    ["target"] = typeof(string).ToOpenApiSchema("target"),
                    ["details"] = new OpenApiSchema()
                    {
                        Title = "details",
                        Type = OpenApiType.Array.Value(),
                        Items = _openApiModelFactory.CreateSchemaReference(OData.ErrorDetailSchema, OData.ErrorDetailSchema, Messages.ODataErrorDetailSchemaDescription)
                    },
                    ["innererror"] = new OpenApiSchema()
                    {
                        Title = "innererror",
                        Type = OpenApiType.Object.Value(),
                        Description = Messages.ODataInnerErrorDescription
                    },
                },
                Description = Messages.ODataErrorMainSchemaDescription
            };

            // Add ErrorDetail type
            string schemaErrorDetail = OData.ErrorDetailSchema;
            // The detail schema repeats code, message and target from the main error but has
            // neither details nor innererror, so detail entries do not nest further.
            schemes[schemaErrorDetail] = new OpenApiSchema()
            {
                Required = new HashSet<string>()
                {
                    "code",
                    "message"
                },
                Title = OData.ErrorDetailSchema,
                Type = OpenApiType.Object.Value(),
                Properties =
                {
                    ["code"] = typeof(string).ToOpenApiSchema("code"),
                    ["message"] = typeof(string).ToOpenApiSchema("message"),
                    ["target"] = typeof(string).ToOpenApiSchema("target")
                },
                Description = Messages.ODataErrorDetailSchemaDescription
            };

            return schemes;
        }

        public OpenApiResponse CreateErrorDefaultResponse()
        {
            return _openApiModelFactory.CreateResponseReference(OData.ErrorDefaultSchema);
        }

        public OpenApiResponse CreateErrorNotFoundResponse()
        {
            return _openApiModelFactory.CreateResponseReference(OData.ErrorNotFoundSchema);
        }

        /// <summary>
        /// Returns two parameters for reading a single entity: a reference to the shared $expand
        /// component, and an inline $select. The accepted values of $select are the names of the
        /// entity's readable fields, so readable fields Id and Name allow Id and Name.
        /// </summary>
        public IEnumerable<OpenApiParameter> CreateGetByKeyParameters(IEntity entity)
        {
            return new[]
            {
                // expand
                new OpenApiParameter()
                {
                    // A parameter that carries only a Reference is written as a pointer to the
                    // OData.<expand> component registered by GetComponentsParameters.
                    Reference = _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Expand.Value()}")
                },
                // select
                _openApiModelFactory.CreateParameter(
                    $"${ODataParameter.Select.Value()}",
                    Messages.ODataSelectParameterDescription,
                    typeof(string[]),
                    ParameterLocation.Query,
                    false,
                    true,
                    acceptedValues: entity.GetReadableFields().Select(field => field.Name)
                )
            };
        }

        /// <summary>
        /// Returns the collection-level shared parameters $count, $filter, $search, $skip and $top,
        /// each as a reference-only parameter; $expand is not among them.
        /// </summary>
        public IEnumerable<OpenApiParameter> CreateGetParameters()
        {
            return CreateGetParametersReferences().Select(reference => new OpenApiParameter()
            {
                Reference = reference
            });
        }

        /// <summary>
        /// Returns the $expand reference and $select from CreateGetByKeyParameters, followed by
        /// $orderby. Each readable field contributes two accepted values to $orderby, its name and
        /// its name with " desc", so fields Id and Name give Id, Id desc, Name and Name desc.
        /// </summary>
        public IEnumerable<OpenApiParameter> CreateGetParameters(IEntity entity)
        {
            return CreateGetByKeyParameters(entity).Union(new[]
            {
                // orderby
                _openApiModelFactory.CreateParameter(
                    $"${ODataParameter.OrderBy.Value()}",
                    Messages.ODataOrderParameterDescription,
                    typeof(string[]),
                    ParameterLocation.Query,
                    false,
                    true,
                    acceptedValues: entity.GetReadableFields().SelectMany(field => new []
                    {
                        field.Name,
                        $"{field.Name} desc"
                    })
                )
            });
        }

        /// <summary>
        /// Formats description into the ODataResopnseDescriptionWrapper text and describes a JSON
        /// object with an integer Type and a Data object. Data holds its own integer Type, an
        /// Object that references the schema named entity.Name, and a ValidationResults array of
        /// objects with no declared properties. The Object reference resolves only if a component
        /// schema is registered under the entity's name.
        /// </summary>
        public OpenApiResponse CreateSuccessResponse(INamedObject entity, string description)
        {
            return new OpenApiResponse()
            {
                Description = string.Format(
                    Messages.ODataResopnseDescriptionWrapper,
                    description),
                Content =
                {
                    [OpenApiContentMediaType.ApplicationJson.Value()] = new OpenApiMediaType()
                    {
                        Schema =  new OpenApiSchema()
                        {
                            Type = OpenApiType.Object.Value(),
                            Properties =
                            {
                                ["Data"] = new OpenApiSchema()
                                {
                                    Title = "Data",
                                    Type = OpenApiType.Object.Value(),
                                    Properties =
                                    {
                                        ["Type"] = typeof(int).ToOpenApiSchema("Type"),
                                        ["Object"] = _openApiModelFactory.CreateSchemaReference(entity.Name, entity.Name, description),
                                        ["ValidationResults"] = new OpenApiSchema()
                                        {
                                            Title = "ValidationResults",
                                            Type = OpenApiType.Array.Value(),
                                            Items = new OpenApiSchema()
                                            {
                                                Type = OpenApiType.Object.Value(),
                                                Description = Messages.ODataInnerErrorDescription
                                            }
                                        }
                                    }
                                },
                                ["Type"] = typeof(int).ToOpenApiSchema("Type")
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Supplies the reference targets for CreateGetParameters(). Each key follows the
        /// OData.&lt;value&gt; pattern used in GetComponentsParameters, and a key not registered
        /// there would give a reference with nothing to point to.
        /// </summary>
        private IEnumerable<OpenApiReference> CreateGetParametersReferences()
        {
            return new[]
            {
                _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Count.Value()}"),
                _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Filter.Value()}"),
                _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Search.Value()}"),
                _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Skip.Value()}"),
                _openApiModelFactory.CreateReference(ReferenceType.Parameter, $"OData.{ODataParameter.Top.Value()}") };
        }
    }
}
