/*
 * Edits email notifier settings. Host, port, sender address, password and sender display name each
 * pass straight through to the wrapped model and raise a change notification for the edited
 * property. The accessors carry DebuggerStepThrough, so the debugger steps over them instead of
 * into them.
 */
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings
{
    internal sealed class EmailNotifierSettingsProperties : NotifierSettingsProperties<EmailNotifierSettings>
    {
        public EmailNotifierSettingsProperties(EmailNotifierSettings model) : base(model)
        {
        }

        /// <summary>
        /// Description uses nameof on the resource member, so a renamed resource entry fails at
        /// compile time, while Name is a plain string.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "MailHost", Description = nameof(DisplayResources.MailHostDesc), Order = 1)]
        public string Host
        {
            [DebuggerStepThrough]
            get => Model.Host;
            [DebuggerStepThrough]
            set
            {
                Model.Host = value;
                OnPropertyChanged(nameof(Host));
            }
        }

        /// <summary>
        /// The numeric editor limits input to whole numbers of zero or more in steps of one; the
        /// setter itself stores any int it is given.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "MailPort", Order = 2)]
        [GUINumericUpDown(NumberDigits = 0, Step = 1, Min = 0)]
        public int Port
        {
            [DebuggerStepThrough]
            get => Model.Port;
            [DebuggerStepThrough]
            set
            {
                Model.Port = value;
                OnPropertyChanged(nameof(Port));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "MailFromEmail", Description = nameof(DisplayResources.MailFromEmailDesc), Order = 3)]
        public string FromEmail
        {
            [DebuggerStepThrough]
            get => Model.FromEmail;
            [DebuggerStepThrough]
            set
            {
                Model.FromEmail = value;
                OnPropertyChanged(nameof(FromEmail));
            }
        }

        /// <summary>
        /// Shown under the name MailPassword but backed by Model.Password; the notification uses
        /// this property's name, not the model's.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "MailPassword", Order = 4)]
        public string MailPassword
        {
            [DebuggerStepThrough]
            get => Model.Password;
            [DebuggerStepThrough]
            set
            {
                Model.Password = value;
                OnPropertyChanged(nameof(MailPassword));
            }
        }

        /// <summary>
        /// Order 5 places it last among the email settings in the editor.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "MailFromDisplayName", Description = nameof(DisplayResources.MailFromDisplayNameDesc), Order = 5)]
        public string FromDisplayName
        {
            [DebuggerStepThrough]
            get => Model.FromDisplayName;
            [DebuggerStepThrough]
            set
            {
                Model.FromDisplayName = value;
                OnPropertyChanged(nameof(FromDisplayName));
            }
        }
    }
}
