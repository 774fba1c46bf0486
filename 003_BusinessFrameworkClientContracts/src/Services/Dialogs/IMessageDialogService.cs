/*
 * Contract, tagged with the scoped lifetime, for a general message dialog; both Show overloads
 * take message, title, details, buttons, default button, a send-report flag and an openDetails
 * flag, and return DialogResult.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IMessageDialogService
{
    DialogResult Show(
        string message, string title = null, string details = null, string imageName = null,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
        bool showSendReportButton = false, bool openDetails = true);

    /// <summary>
    /// This overload differs only in taking a MessageBoxIcon instead of an imageName string as the
    /// fourth parameter.
    /// </summary>
    DialogResult Show(
        string message, string title = null, string details = null, MessageBoxIcon icon = MessageBoxIcon.None,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1,
        bool showSendReportButton = false, bool openDetails = true);
}
