/*
 * Holds fixed English user-facing texts as static read-only properties. Each property returns the
 * same literal on every read, so nothing is looked up or localised at run time.
 */
namespace BusinessFramework.Client.Common.Properties
{
	/// <summary>
	/// User-facing texts of this assembly.
	/// </summary>
	internal static class Resources
	{
		internal static string ConfirmationMessageTitle => "Confirmation";
		internal static string DeleteObjectFailed => "The object could not be deleted.";
		internal static string ErrorMessageTitle => "Error";
		internal static string ErrorReportSent => "The error report has been sent.";
		internal static string ErrorSendingErrorReport => "The error report could not be sent.";
		internal static string InformationMessageTitle => "Information";
		/// <summary>
		/// This text ends with a space, so anything appended to it directly stays separated from
		/// the sentence.
		/// </summary>
		internal static string ObjectCannotBeDeleted => "The object cannot be deleted. ";
		internal static string ObjectCollectionManager_CanBeDeleted_Object_is_referenced_by => "The object is referenced by:";
		internal static string OperationCancelled => "The operation was cancelled.";
		internal static string UnhandledException => "An unexpected error occurred.";
		internal static string UpdateObjectFailed => "The object could not be saved.";
		internal static string WarningMessageTitle => "Warning";
	}
}
