/*
 * Carries an error's detail text and whether a send-report button should be offered.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public sealed class MessageDialogServiceExceptionData
    {
        public string Details { get; set; }

        public bool ShowSendReportButton { get; set; }
    }
}
