using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// The AI chat pane, as other parts of the program send prompts to it.
    /// </summary>
    public interface IAiChatViewModel
    {
        Task SubmitPromptAsync(string prompt);
    }
}
