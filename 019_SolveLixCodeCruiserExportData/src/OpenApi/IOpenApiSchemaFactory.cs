/*
 * Builds an OpenAPI schema either in place or as a reference. Both forms take the same title,
 * description, pattern and read-only or write-only flags.
 */
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IOpenApiSchemaFactory
	{
		OpenApiSchema Create(string title, string description, string pattern = null, bool readOnly = false, bool writeOnly = false);
		OpenApiSchema CreateReference(string title, string description, string pattern = null, bool readOnly = false, bool writeOnly = false);
	}
}
