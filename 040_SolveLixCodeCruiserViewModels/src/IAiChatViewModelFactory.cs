/*
 * Creates a new AiChatViewModel instance and needs no arguments from the caller.
 */
namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IAiChatViewModelFactory
    {
        SolveLix.CodeCruiser.ViewModels.Common.AiChatViewModel Create();
    }
}
