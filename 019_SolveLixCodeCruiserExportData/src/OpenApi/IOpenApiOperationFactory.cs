/*
 * Yields each operation as a triple of path pattern, HTTP operation type and operation.
 */
using System.Collections.Generic;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IOpenApiOperationFactory
	{
		IEnumerable<(string pattern, OperationType, OpenApiOperation)> Create();
	}
}
