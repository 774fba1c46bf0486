/*
 * Produces the finished OpenAPI document in one call to Export.
 */
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IOpenApiDocumentExport
	{
		OpenApiDocument Export();
	}
}
