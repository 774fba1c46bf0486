/*
 * No-op IMessageBoxService: the notification methods do nothing, and every question gets a
 * positive answer. Confirmations return true and messages return OK, so callers carry on as if the
 * user agreed.
 */
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Contracts.Services.Dummy
{
    public sealed class DummyMessageBoxService : IMessageBoxService
    {
        public void ShowError(string message, string description = null, System.Exception exception = null,
            bool openDetails = true)
        {
        }

        public void ShowWarning(string message, string description = null)
        {
        }

        public void ShowInformation(string message, string description = null)
        {
        }

        public bool ShowConfirmation(string message, string title = null, string description = null,
            string imageName = null, bool cancelByDefault = false)
        {
            // Returns true even when cancelByDefault is set, so code using this service always
            // takes the confirm path.
            return true;
        }

        public bool ShowDeleteConfirmation()
        {
            return true;
        }

        public DialogResult ShowMessage(string message, string title = null, string description = null,
            string imageName = null, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            // OK is returned whatever buttons are requested, including sets that have no OK
            // button.
            return DialogResult.OK;
        }

        public DialogResult ShowMessage(string message, string title = null, string description = null,
            MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return DialogResult.OK;
        }
    }
}
