/*
 * Holds the fixed strings used in the OpenAPI output. The first class has the human-readable
 * summaries and descriptions, some with a {0} slot. The second has the OData JSON member names and
 * the "OData."-prefixed schema names. The third has the "Framework."-prefixed schema names. Being
 * const fields, the values are copied into each place that uses them at compile time.
 */
namespace SolveLix.CodeCruiser.Export.Data.OpenAPI.Resources
{
	/// <summary>
	/// Texts written into the OpenAPI document; {0} takes the entity, action or key names.
	/// </summary>
	internal static class Messages
	{
		/// <summary>
		/// The response and result texts both take the action name, so one action's response and
		/// its payload read alike.
		/// </summary>
		public const string ActionResponseDescription = "Result of the action '{0}'";
		public const string ActionResultDescription = "Data returned by the action '{0}'";
		public const string ActionResultTypeTitle = "Action result type";
		/// <summary>
		/// Takes the result-type name in the {0} slot.
		/// </summary>
		public const string ActionResultTypeDescription = "Result type of an action: {0}";
		/// <summary>
		/// The operation summaries all quote the entity name in single quotes.
		/// </summary>
		public const string DeleteOperationSummary = "Deletes an object of '{0}'";
		public const string DeleteResponseDescription = "The object is deleted";
		/// <summary>
		/// These framework error texts pair with the Framework schema names at the end of the file.
		/// </summary>
		public const string FrameworkErrorInternalServerErrorResponseDescription = "Internal server error";
		public const string FrameworkErrorInternalServerErrorSchemaDescription = "Error raised by the server";
		/// <summary>
		/// Reads the same as the OData not-found text, so both error styles describe a missing
		/// object in the same words.
		/// </summary>
		public const string FrameworkErrorNotFoundResponseDescription = "The object is not found";
		public const string FrameworkErrorNotFoundSchemaDescription = "Error for an object that is not found";
		public const string GetByKeyOperationSummary = "Gets an object of '{0}' by its key";
		public const string GetByKeyResponseDescription = "The object with the given key";
		public const string GetOperationSummary = "Gets the objects of '{0}'";
		public const string GetResponseContentTitle = "Objects of '{0}'";
		public const string GetResponseDescription = "The list of objects";
		/// <summary>
		/// Unlike the summaries, this slot holds key names and is not quoted.
		/// </summary>
		public const string KeyParameterDescription = "Key of the object: {0}";
		public const string ODataCountParameterDescription = "Includes the count of the matching objects";
		/// <summary>
		/// These OData error texts pair with the ErrorDefault, ErrorDetail and ErrorMain schema
		/// names in the OData class.
		/// </summary>
		public const string ODataErrorDefaultResponseDescription = "Error";
		public const string ODataErrorDefaultSchemaDescription = "Error response";
		public const string ODataErrorDetailSchemaDescription = "Error detail";
		public const string ODataErrorMainSchemaDescription = "Error";
		public const string ODataErrorNotFoundResponseDescription = "The object is not found";
		public const string ODataErrorNotFoundSchemaDescription = "Error for an object that is not found";
		public const string ODataExpandParameterDescription = "Expands the related objects";
		public const string ODataFilterParameterDescription = "Filters the objects";
		public const string ODataInnerErrorDescription = "Inner error";
		public const string ODataOrderParameterDescription = "Orders the objects";
		/// <summary>
		/// Wraps another description: {0} is the whole text of another description, which gets a
		/// note about validation results appended.
		/// </summary>
		public const string ODataResopnseDescriptionWrapper = "{0}, with the validation results";
		public const string ODataSearchParameterDescription = "Searches the objects";
		public const string ODataSelectParameterDescription = "Selects the properties to return";
		/// <summary>
		/// The paging texts pair with the $skip and $top query options of OData.
		/// </summary>
		public const string ODataSkipParameterDescription = "Number of objects to skip";
		public const string ODataTopParameterDescription = "Number of objects to return";
		public const string PostOperationSummary = "Creates an object of '{0}'";
		public const string PostRequestDescription = "The object to create";
		public const string PostResponseDescription = "The created object";
		public const string PutOperationSummary = "Updates an object of '{0}'";
		public const string PutRequestDescription = "The object to update";
		public const string PutResponseDescription = "The updated object";
	}

	/// <summary>
	/// OData member and schema names of the document.
	/// </summary>
	internal static class OData
	{
		/// <summary>
		/// These are the standard OData JSON annotations for the context URL and the total count of
		/// a collection.
		/// </summary>
		public const string ContextProperty = "@odata.context";
		public const string CountProperty = "@odata.count";
		/// <summary>
		/// The dotted prefix keeps these schema names apart from the Framework ones below.
		/// </summary>
		public const string ErrorDefaultSchema = "OData.ErrorResponse";
		public const string ErrorDetailSchema = "OData.ErrorDetail";
		public const string ErrorMainSchema = "OData.Error";
		public const string ErrorNotFoundSchema = "OData.NotFound";
	}

	/// <summary>
	/// Schema names of the application framework's results and errors.
	/// </summary>
	internal static class Framework
	{
		/// <summary>
		/// The framework schemas mirror the OData error set, with an internal server error in place
		/// of the generic error.
		/// </summary>
		public const string ActionResultSchema = "Framework.ActionResultType";
		public const string ErrorInternalServerErrorResponseSchema = "Framework.InternalServerError";
		public const string ErrorNotFoundSchema = "Framework.NotFound";
	}
}
