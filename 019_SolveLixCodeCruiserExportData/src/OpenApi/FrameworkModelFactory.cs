/*
 * Builds the framework-level error and action-result parts of an OpenAPI document.
 * CreateComponentsSchemes produces named schemas, and CreateComponentsResponses produces responses
 * whose JSON bodies point at those schemas under the same names. CreateErrorNotFoundResponse and
 * CreateErrorInternalServerErrorResponse then hand out references to those named responses for use
 * on operations. Those references only resolve once both component sets are placed in the
 * document.
 */
using BusinessFramework.Contracts.Actions;
using SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources;
using SolveLix.Common;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
    public class FrameworkModelFactory : IFrameworkModelFactory
    {
        /// <summary>
        /// Builds the responses and the schema and response references here; the schemas in
        /// CreateComponentsSchemes are built inline instead.
        /// </summary>
        private readonly IOpenApiModelFactory _openApiModelFactory;

        public FrameworkModelFactory(IOpenApiModelFactory openApiModelFactory)
        {
            _openApiModelFactory = openApiModelFactory;
        }

        public OpenApiResponses CreateComponentsResponses()
        {
            // Each entry is keyed by the same constant as the schema its body references, which
            // keeps response and schema names paired; the two Create...Response methods below
            // point at these keys.
            OpenApiResponses response = new OpenApiResponses();

            // Not Found response
            response[Framework.ErrorNotFoundSchema] = _openApiModelFactory.CreateResponse(
                Messages.FrameworkErrorNotFoundResponseDescription,
                OpenApiContentMediaType.ApplicationJson.Value(),
                _openApiModelFactory.CreateSchemaReference(Framework.ErrorNotFoundSchema, Framework.ErrorNotFoundSchema)
            );

            // Error (Internal Server Error) response
            response[Framework.ErrorInternalServerErrorResponseSchema] = _openApiModelFactory.CreateResponse(
                Messages.FrameworkErrorInternalServerErrorResponseDescription,
                OpenApiContentMediaType.ApplicationJson.Value(),
                _openApiModelFactory.CreateSchemaReference(Framework.ErrorInternalServerErrorResponseSchema, Framework.ErrorInternalServerErrorResponseSchema)
            );

            return response;
        }

        public IDictionary<string, OpenApiSchema> CreateComponentsSchemes()
        {
            // The ActionResult schema allows the fixed integers 0 to 3, since Range(0, 4) yields
            // four numbers starting at 0. Its description is generated from the members of
            // DomainActionResultType, each written as its integer value, a dash and its name,
            // joined with commas; a member with value 1 appears as "1 - " followed by its name.
            Dictionary<string, OpenApiSchema> schemes = new Dictionary<string, OpenApiSchema>();

            // Add ActionResult enum
            schemes[Framework.ActionResultSchema] = new OpenApiSchema()
            {
                Title = Messages.ActionResultTypeTitle,
                Enum = Enumerable.Range(0, 4)
                                               .Select(v => new OpenApiInteger(v))
                                               .Cast<IOpenApiAny>()
                                               .ToArray(),
                Type = OpenApiType.Integer.Value(),
                Format = OpenApiTypeFormat.Int32.Value(),
                Description = string.Format(
                    Messages.ActionResultTypeDescription,
                    string.Join(", ", Enum.GetValues(typeof(DomainActionResultType))
                                          .Cast<DomainActionResultType>()
                                          .Select(e => $"{(int)e} - {e.ToString()}"))
                )
            };

            // Add ErrorNotFound type
            string schemaErrorNotFound = Framework.ErrorNotFoundSchema;
            // Both error schemas are objects whose properties are all strings, and no Required set
            // is given, so every property is optional in the document.
            schemes[schemaErrorNotFound] = new OpenApiSchema()
            {
                Title = Framework.ErrorNotFoundSchema,
                Type = OpenApiType.Object.Value(),
                Properties = new Dictionary<string, OpenApiSchema>()
                {
                    ["Message"] = typeof(string).ToOpenApiSchema("Message"),
                    ["MessageDetail"] = typeof(string).ToOpenApiSchema("MessageDetail")
                },
                Description = Messages.FrameworkErrorNotFoundSchemaDescription
            };

            // Add ErrorInternalServerError type
            string schemeErrorInternalServerError = Framework.ErrorInternalServerErrorResponseSchema;
            // The internal-server-error body adds exception message, type and stack trace next to
            // Message; its key matches the response registered in CreateComponentsResponses.
            schemes[schemeErrorInternalServerError] = new OpenApiSchema()
            {
                Title = Framework.ErrorInternalServerErrorResponseSchema,
                Type = OpenApiType.Object.Value(),
                Properties = new Dictionary<string, OpenApiSchema>()
                {
                    ["Message"] = typeof(string).ToOpenApiSchema("Message"),
                    ["ExceptionMessage"] = typeof(string).ToOpenApiSchema("ExceptionMessage"),
                    ["ExceptionType"] = typeof(string).ToOpenApiSchema("ExceptionType"),
                    ["StackTrace"] = typeof(string).ToOpenApiSchema("StackTrace")
                },
                Description = Messages.FrameworkErrorInternalServerErrorSchemaDescription
            };

            return schemes;
        }

        public OpenApiResponse CreateErrorNotFoundResponse()
        {
            // Returns only a reference, so the response registered under this key by
            // CreateComponentsResponses must also be in the document's components.
            return _openApiModelFactory.CreateResponseReference(Framework.ErrorNotFoundSchema);
        }

        public OpenApiResponse CreateErrorInternalServerErrorResponse()
        {
            return _openApiModelFactory.CreateResponseReference(Framework.ErrorInternalServerErrorResponseSchema);
        }
    }
}
