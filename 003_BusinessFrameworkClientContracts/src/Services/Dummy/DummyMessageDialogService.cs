/*
 * No-op IMessageDialogService whose two Show overloads display nothing and return OK. They ignore
 * buttons, default button, icon or image, details and the send-report option.
 */
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Contracts.Services.Dummy
{
    public sealed class DummyMessageDialogService : IMessageDialogService
    {
        public DialogResult Show(string message, string title = null, string details = null, string imageName = null,
            MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, bool showSendReportButton = false,
            bool openDetails = true)
        {
            // With this fixed answer, flows that branch on Yes, No or Cancel always take the OK
            // branch.
            return DialogResult.OK;
        }

        public DialogResult Show(string message, string title = null, string details = null,
            MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, bool showSendReportButton = false,
            bool openDetails = true)
        {
            return DialogResult.OK;
        }
    }
}
