using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Turns recorded speech into text for the chat input.
    /// </summary>
    public interface IAiChatTranscriptionClient
    {
        Task<string> TranscribeAsync(Stream audioStream, string fileName, CancellationToken cancellationToken = default);
    }
}
