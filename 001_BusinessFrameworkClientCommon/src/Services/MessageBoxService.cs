/*
 * Wraps an injected message dialog service to show errors, warnings, information, confirmations
 * and plain messages, filling in titles from resources and the matching icon. For errors, an
 * exception resolver supplies the detail text appended to the description and the flag that
 * decides whether a send-report button appears. Confirmations reduce the dialog result to a bool.
 */
using System;
using System.Text;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Common.Services
{
    public sealed class MessageBoxService : IMessageBoxService
    {
        public MessageBoxService(IMessageDialogService messageDialogService, IMessageDialogServiceExceptionResolver resolver)
        {
            MessageDialogService = messageDialogService;
            Resolver = resolver;
        }

        private IMessageDialogService MessageDialogService { get; set; }

        private IMessageDialogServiceExceptionResolver Resolver { get; set; }

        public void ShowError(string message, string description = null, Exception exception = null, bool openDetails = true)
        {
            // A null description starts the builder empty, so the text holds only the resolved
            // details.
            var sb = new StringBuilder(description ?? string.Empty);

            // The resolver is called even when no exception is passed; its result always supplies
            // both the details text and the send-report flag.
            var data = Resolver.Resolve(exception);

            // The line break is added only after a real description, so with description "Save
            // failed" and details "X" the text is "Save failed", a new line, then "X".
            if (description != null)
            {
                sb.AppendLine();
            }

            sb.Append(data.Details);

            // Details open only when there is text to show and the caller allows it; an empty
            // description with empty details leaves the panel closed even if openDetails is true.
            MessageDialogService.Show(message, Resources.ErrorMessageTitle, sb.ToString(), MessageBoxIcon.Error, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, data.ShowSendReportButton, sb.Length > 0 && openDetails);
        }

        public void ShowWarning(string message, string description = null)
        {
            MessageDialogService.Show(message, Resources.WarningMessageTitle, description, MessageBoxIcon.Warning);
        }

        public void ShowInformation(string message, string description = null)
        {
            MessageDialogService.Show(message, Resources.InformationMessageTitle, description, MessageBoxIcon.Information);
        }

        public bool ShowConfirmation(string message, string title = null, string description = null, string imageName = null,
            bool cancelByDefault = false)
        {
            // Only an explicit Yes counts as confirmation; any other result, including a closed
            // dialog, returns false. The second (No) button is made default, with or without
            // cancelByDefault.
            return MessageDialogService.Show(message, title ?? Resources.ConfirmationMessageTitle, description, MessageBoxIcon.Question,
                MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        public bool ShowDeleteConfirmation()
        {
            return ShowConfirmation("Delete functionality should be used only to clean-up incorrect erroneous data. In all other cases, use close functionality where available. Deleted information cannot be viewed or restored. All associated history will be permanently deleted. Do you still want to delete selected object(s)? ", cancelByDefault: true);
        }

        /// <summary>
        /// Unlike ShowConfirmation, a null title is passed on as is, with no fallback to a resource
        /// title.
        /// </summary>
        public DialogResult ShowMessage(string message, string title = null, string description = null,
            string imageName = null, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageDialogService.Show(message, title, description, imageName, buttons);
        }

        public DialogResult ShowMessage(string message, string title = null, string description = null,
            MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageDialogService.Show(message, title, description, icon, buttons);
        }
    }
}
