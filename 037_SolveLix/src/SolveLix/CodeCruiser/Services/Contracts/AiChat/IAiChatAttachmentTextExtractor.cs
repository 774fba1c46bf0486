namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Turns a file attached to a chat message into the text sent with it.
    /// </summary>
    public interface IAiChatAttachmentTextExtractor
    {
        string ExtractText(string filePath);
    }
}
