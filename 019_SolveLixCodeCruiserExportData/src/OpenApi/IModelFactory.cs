/*
 * Single access point to the OpenAPI, OData and framework model factories. It also creates
 * per-item factories: one operation factory for each system object and one schema factory for each
 * data type handle.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IModelFactory
	{
		IOpenApiModelFactory OpenApi { get; }
		IODataModelFactory OData { get; }
		IFrameworkModelFactory Framework { get; }

		IOpenApiOperationFactory CreateOperationFactory(ISysObject sysObject);
		IOpenApiSchemaFactory CreateSchemaFactory(DataTypeHandle dataTypeHandle);
	}
}
