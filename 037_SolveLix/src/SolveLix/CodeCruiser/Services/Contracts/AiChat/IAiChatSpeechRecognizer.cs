using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Recognizes recorded speech as the text of a chat prompt.
    /// </summary>
    public interface IAiChatSpeechRecognizer
    {
        Task<string> RecognizeAsync(Stream audioStream, CancellationToken cancellationToken);
    }
}
