/*
 * Holds the display strings for the standard actions, a dictionaries group name, a create-new
 * title format and three default validation messages, all as settable string properties.
 * GetStandardActionName maps an ActionType to one of the action strings. RestoreDefaults refills
 * every property from the DefaultValuesResources strings for a chosen culture. A new instance
 * returns null for each string until RestoreDefaults or a setter fills it.
 */
using System;
using System.Globalization;
using System.Threading;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Properties;

namespace SolveLix.CodeCruiser.Data
{
    /// <summary>
    /// Marked serializable, and all of its state is plain string properties.
    /// </summary>
    [Serializable]
    public sealed class CommonResources
    {
        public string WizardCreateNewActionName { get; set; }

        public string WizardEditActionName { get; set; }

        public string WizardViewActionName { get; set; }

        public string DeleteActionName { get; set; }

        public string ChangeStatusActionName { get; set; }

        public string RefreshActionName { get; set; }

        public string OpenReportsActionName { get; set; }

        public string ReportActionName { get; set; }

        public string DictionariesGroupName { get; set; }

        public string CreateNewTitleFormat { get; set; }

        public string CreateNewActionGroupName { get; set; }

        public string DefaultRequiredValidationMessage { get; set; }
        public string DefaultRegExValidationMessage { get; set; }
        public string DefaultUniqueValidationMessage { get; set; }

        /// <summary>
        /// Returns the stored string for the action as it is, so the result is null if that
        /// property was never set or restored.
        /// </summary>
        public string GetStandardActionName(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.WizardCreateNew:
                    return WizardCreateNewActionName;
                case ActionType.WizardEdit:
                    return WizardEditActionName;
                case ActionType.WizardView:
                    return WizardViewActionName;
                case ActionType.DeleteEntity:
                    return DeleteActionName;
                case ActionType.ChangeStatus:
                    return ChangeStatusActionName;
                case ActionType.Refresh:
                    return RefreshActionName;
                case ActionType.OpenReports:
                    return OpenReportsActionName;
                case ActionType.Report:
                    return ReportActionName;
                // This grouping action shares its name with CreateNewActionGroupName rather than
                // having a dedicated property.
                case ActionType.CreateNewFromScreensGroup:
                    return CreateNewActionGroupName;
                // These three kinds have no standard name here, so asking for one throws instead
                // of returning an empty or null label.
                case ActionType.None:
                case ActionType.CustomClient:
                case ActionType.CustomServer:
                    throw new ArgumentOutOfRangeException(nameof(actionType), actionType, null);
            }

            // Reached for any enum value not listed above, for example an integer cast to
            // ActionType, which also throws.
            throw new ArgumentOutOfRangeException(nameof(actionType), actionType, null);
        }

        public void RestoreDefaults(CultureInfo culture)
        {
            // A null culture is ignored silently and every property keeps its current value.
            if (culture == null)
                return;

            // The thread's UI culture is swapped so the resource lookups below, which use the
            // current UI culture, return the strings for the requested culture.
            var savedCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = culture;

            try
            {
                WizardCreateNewActionName = DefaultValuesResources.WizardCreateNewCommonResource;
                WizardEditActionName = DefaultValuesResources.WizardEditCommonResource;
                WizardViewActionName = DefaultValuesResources.WizardViewCommonResource;
                DeleteActionName = DefaultValuesResources.DeleteCommonResource;
                ChangeStatusActionName = DefaultValuesResources.ChangeStatusCommonResource;
                RefreshActionName = DefaultValuesResources.RefreshCommonResource;
                OpenReportsActionName = DefaultValuesResources.OpenReportsCommonResource;
                ReportActionName = DefaultValuesResources.ReportCommonResource;
                DictionariesGroupName = DefaultValuesResources.DictionariesGroupCommonResource;
                CreateNewActionGroupName = DefaultValuesResources.CreateNewActionGroupCommonResource;
                CreateNewTitleFormat = DefaultValuesResources.CreateNewTitleFormatCommonResource;
                DefaultRequiredValidationMessage = DefaultValuesResources.DefaultRequiredValidationMessageCommonResource;
                DefaultRegExValidationMessage = DefaultValuesResources.DefaultRegExValidationMessageCommonResource;
                DefaultUniqueValidationMessage = DefaultValuesResources.DefaultUniqueValidationMessageCommonResource;
            }
            finally
            {
                // Runs even if a lookup throws, so the calling thread never keeps the borrowed
                // culture, though properties assigned before the failure keep their new values.
                Thread.CurrentThread.CurrentUICulture = savedCulture;
            }
        }
    }
}
