using System.IO;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Attached files are read as text.
/// </summary>
internal sealed class AiChatAttachmentTextExtractor : IAiChatAttachmentTextExtractor
{
    public string ExtractText(string filePath) => File.ReadAllText(filePath);
}
