/*
 * Sets up a progress dialog with an optional message and a delayInMilliseconds that defaults to
 * 200, and returns a handler.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs;

public interface IProgressDialogService
{
    IProgressDialogHandler SetupAndShow(string progressMessage = null, int delayInMilliseconds = 200);
}
