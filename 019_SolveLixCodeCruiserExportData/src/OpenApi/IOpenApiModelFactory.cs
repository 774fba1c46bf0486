/*
 * Low-level OpenAPI builders for references, parameters, responses, media types and schema
 * references. The reference methods take an id string and return an object that points at a
 * component rather than defining it in place. CreatePathItems turns triples of path, operation
 * type and operation into pairs of path and path item.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IOpenApiModelFactory
	{
		OpenApiMediaType CreateMediaTypeReference(string referenceId);

		OpenApiParameter CreateKeyParameter(IEntity entity);
		/// <summary>
		/// Describes the schema by a CLR Type. If a caller omits the optional arguments, it gets a
		/// query parameter that is not required, has no uniqueItems setting, is not marked
		/// non-negative and has no list of accepted values.
		/// </summary>
		OpenApiParameter CreateParameter(string name, string description, Type type, ParameterLocation parameterLocation = ParameterLocation.Query, bool isRequired = false, bool? uniqueItems = null, bool nonNegative = false, IEnumerable<string> acceptedValues = null);
		OpenApiParameter CreateParameter(string name, string description, OpenApiSchema schema, ParameterLocation parameterLocation, bool required = false);

		IEnumerable<(string, OpenApiPathItem)> CreatePathItems(IEnumerable<(string, OperationType, OpenApiOperation)> operations);

		OpenApiReference CreateReference(ReferenceType type, string id);

		OpenApiResponse CreateResponse(string description, string mediaType, OpenApiSchema schema);
		OpenApiResponse CreateResponseReference(string referenceId);

		OpenApiSchema CreateSchemaReference(string referenceId, string title = null, string description = null, string pattern = null, bool readOnly = false, bool writeOnly = false);
	}
}
