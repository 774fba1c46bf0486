/*
 * Enums whose members carry their wire strings through the Value attribute. They cover OpenAPI
 * types and formats, the JSON media type, response keys, the CRUD key parameter and OData query
 * options, all spelled as in OpenAPI and OData.
 */
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	enum CrudOperationRequestParameter
	{
		[Value("key")]
		Key
	}

	enum OpenApiType
	{
		[Value("array")]
		Array,

		[Value("boolean")]
		Boolean,

		[Value("integer")]
		Integer,

		[Value("number")]
		Number,

		[Value("object")]
		Object,

		[Value("string")]
		String
	}

	enum OpenApiTypeFormat
	{
		[Value("date-time")]
		DateTime,

		[Value("double")]
		Double,

		[Value("float")]
		Float,

		[Value("int32")]
		Int32,

		[Value("int64")]
		Int64,

		[Value("uuid")]
		Uuid
	}

	enum OpenApiContentMediaType
	{
		[Value("application/json")]
		ApplicationJson
	}

	enum OpenApiOperationResponse
	{
		/// <summary>
		/// Response keys are HTTP status codes written as strings. "default" is the OpenAPI key for
		/// any other response.
		/// </summary>
		[Value("200")]
		Ok,

		[Value("404")]
		NotFound,

		[Value("500")]
		InternalServerError,

		[Value("default")]
		Default
	}

	enum ODataParameter
	{
		[Value("count")]
		Count,

		[Value("expand")]
		Expand,

		[Value("filter")]
		Filter,

		[Value("orderby")]
		OrderBy,

		[Value("select")]
		Select,

		[Value("search")]
		Search,

		[Value("skip")]
		Skip,

		[Value("top")]
		Top
	}
}
