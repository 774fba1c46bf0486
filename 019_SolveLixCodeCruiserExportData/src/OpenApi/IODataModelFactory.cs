/*
 * Builds OData-specific OpenAPI parts: shared component parameters, responses and schemas, plus
 * default and not-found error responses. It also makes query parameters for collection gets, with
 * or without an entity, key parameters for get-by-key, and a success response for a named object
 * with a given description.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IODataModelFactory
	{
		IDictionary<string, OpenApiParameter> GetComponentsParameters();
		OpenApiResponses CreateComponentsResponses();
		IDictionary<string, OpenApiSchema> CreateComponentsSchemes();

		OpenApiResponse CreateErrorDefaultResponse();
		OpenApiResponse CreateErrorNotFoundResponse();

		IEnumerable<OpenApiParameter> CreateGetByKeyParameters(IEntity entity);
		IEnumerable<OpenApiParameter> CreateGetParameters();
		IEnumerable<OpenApiParameter> CreateGetParameters(IEntity entity);
		OpenApiResponse CreateSuccessResponse(INamedObject entity, string description);
	}
}
