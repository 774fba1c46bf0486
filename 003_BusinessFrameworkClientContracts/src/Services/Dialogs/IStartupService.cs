/*
 * Shows a startup dialog with the given title and returns a SessionResult.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public interface IStartupService
    {
        SessionResult ShowDialog(string title);
    }
}
