/*
 * Exposes a notifier model to a property editor. Type reads and writes the notifier kind, and
 * Settings lazily builds a typed wrapper over Model.Settings that matches that kind. Setting Type
 * clears the cached wrapper and raises a change for Settings, so the editor reads it again and
 * gets a wrapper for the new kind. Unlike the file storage wrappers, these receive only the
 * settings model.
 */
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers
{
    public class NotifierProperties : BaseProperties<Notifier, NotifierViewModel>
    {
        /// <summary>
        /// Null until Settings is first read, and again after each set of Type.
        /// </summary>
        private INotifierSettingsProperties _settingsProperties;

        [Display(ResourceType = typeof(DisplayResources), Name = "NotifierType", GroupName = "Basic", Order = 5)]
        public NotifierType Type
        {
            get => Model.Type;
            set
            {
                Model.Type = value;
                OnPropertyChanged(nameof(Type));

                _settingsProperties = null;
                OnPropertyChanged(nameof(Settings));
            }
        }

        [GUIComplexProperty(IsExpanded = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "NotifierSettings", GroupName = "Basic", Order = 6)]
        public INotifierSettingsProperties Settings => _settingsProperties ?? (_settingsProperties = GetSettingsProperties());

        private INotifierSettingsProperties GetSettingsProperties()
        {
            // Model.Settings must already be the settings class for Type, or the cast throws
            // InvalidCastException; any other Type value throws ArgumentOutOfRangeException.
            switch (Type)
            {
                case NotifierType.Custom:
                    return new CustomNotifierSettingsProperties((CustomNotifierSettings)Model.Settings);
                case NotifierType.Email:
                    return new EmailNotifierSettingsProperties((EmailNotifierSettings)Model.Settings);
                case NotifierType.Sms:
                    return new SmsNotifierSettingsProperties((SmsNotifierSettings)Model.Settings);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
