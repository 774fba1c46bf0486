/*
 * Builds framework-level OpenAPI parts: component responses, component schemas keyed by name, and
 * the not-found and internal-server-error responses.
 */
using System.Collections.Generic;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IFrameworkModelFactory
	{
		OpenApiResponses CreateComponentsResponses();
		IDictionary<string, OpenApiSchema> CreateComponentsSchemes();

		OpenApiResponse CreateErrorNotFoundResponse();
		OpenApiResponse CreateErrorInternalServerErrorResponse();
	}
}
