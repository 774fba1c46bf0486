/*
 * Wraps SMS notifier settings with no editable properties of its own; it only inherits the base
 * ToString text.
 */
using SolveLix.CodeCruiser.Data.Notifiers.Settings;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings
{
    internal sealed class SmsNotifierSettingsProperties : NotifierSettingsProperties<SmsNotifierSettings>
    {
        public SmsNotifierSettingsProperties(SmsNotifierSettings model) : base(model)
        {
        }
    }
}
