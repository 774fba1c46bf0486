/*
 * Submits a prompt string asynchronously, returning a Task the caller can await.
 */
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context
{
    public interface IAiChatPromptLauncher
    {
        Task SubmitPromptAsync(string prompt);
    }
}
