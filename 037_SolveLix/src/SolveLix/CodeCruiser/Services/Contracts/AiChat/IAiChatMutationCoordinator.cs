namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Applies the model changes the assistant's tools staged for review.
    /// </summary>
    public interface IAiChatMutationCoordinator
    {
        /// <summary>
        /// Called at the end of an assistant turn; does nothing when nothing is staged.
        /// </summary>
        void ApplyStagedChanges();
    }
}
