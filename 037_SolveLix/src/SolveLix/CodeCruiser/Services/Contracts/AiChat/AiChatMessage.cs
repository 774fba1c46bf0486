using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Who wrote a chat message.
    /// </summary>
    public enum AiChatRole
    {
        User,
        Assistant
    }

    /// <summary>
    /// One message of the chat history, with the files the user attached to it.
    /// </summary>
    public sealed class AiChatMessage
    {
        public AiChatRole Role { get; set; }

        public string Content { get; set; }

        public List<AiChatAttachmentPayload> Attachments { get; set; }
    }

    /// <summary>
    /// An attached file: an image travels as a data URL, any other file as its extracted text.
    /// </summary>
    public sealed class AiChatAttachmentPayload
    {
        public bool IsImage { get; set; }

        public string ImageDataUrl { get; set; }

        public string ExtractedText { get; set; }
    }
}
