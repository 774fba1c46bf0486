/*
 * Fixed English display texts: a title for global permissions, and default names for generated
 * actions and groups plus default validation messages. Several texts are composite format strings
 * whose {0} takes a name.
 */
namespace SolveLix.CodeCruiser.Data.Properties
{
    /// <summary>
    /// Display texts of SolveLix.CodeCruiser.Data.
    /// </summary>
    public static class Resources
    {
        public static string GlobalPermissionsName => "Global permissions";
    }

    /// <summary>
    /// Default names and messages given to new model items.
    /// </summary>
    public static class DefaultValuesResources
    {
        public static string WizardCreateNewCommonResource => "Create";
        public static string WizardEditCommonResource => "Edit";
        public static string WizardViewCommonResource => "View";
        public static string DeleteCommonResource => "Delete";
        public static string ChangeStatusCommonResource => "Change status";
        public static string RefreshCommonResource => "Refresh";
        public static string OpenReportsCommonResource => "Reports";
        public static string ReportCommonResource => "Report";
        public static string DictionariesGroupCommonResource => "Dictionaries";
        public static string CreateNewActionGroupCommonResource => "Create new";
        /// <summary>
        /// The {0} placeholder takes an item name, so formatting with "Customer" gives "New
        /// Customer".
        /// </summary>
        public static string CreateNewTitleFormatCommonResource => "New {0}";
        /// <summary>
        /// Here {0} takes the field's name, so "Email" gives "Email is required"; the two messages
        /// below follow the same pattern.
        /// </summary>
        public static string DefaultRequiredValidationMessageCommonResource => "{0} is required";
        public static string DefaultRegExValidationMessageCommonResource => "{0} has an invalid format";
        public static string DefaultUniqueValidationMessageCommonResource => "{0} must be unique";
    }
}
