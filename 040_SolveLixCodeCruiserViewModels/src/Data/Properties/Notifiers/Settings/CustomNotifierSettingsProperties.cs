/*
 * Edits the type name of a custom notifier by reading and writing it on the wrapped model.
 */
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings
{
    internal sealed class CustomNotifierSettingsProperties : NotifierSettingsProperties<CustomNotifierSettings>
    {
        public CustomNotifierSettingsProperties(CustomNotifierSettings model) : base(model)
        {
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "CustomNotifierSettings_TypeName", Description = nameof(DisplayResources.CustomNotifierSettings_TypeNameDesc), Order = 1)]
        public string TypeName
        {
            get => Model.TypeName;
            // Stored directly on the model without raising a change notification.
            set => Model.TypeName = value;
        }
    }
}
