/*
 * Turns recorded audio into text by handing the stream straight to the injected transcription
 * client, with null as its second argument and the caller's cancellation token.
 */
using System.IO;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Recorded speech is transcribed by the AI service (see <see cref="AiChatWhisperTranscriptionClient"/>).
/// </summary>
internal sealed class AiChatSpeechRecognizer : IAiChatSpeechRecognizer
{
    private readonly IAiChatTranscriptionClient _transcriptionClient;

    public AiChatSpeechRecognizer(IAiChatTranscriptionClient transcriptionClient)
    {
        _transcriptionClient = transcriptionClient;
    }

    /// <summary>
    /// This method neither reads nor disposes the stream itself.
    /// </summary>
    public Task<string> RecognizeAsync(Stream audioStream, CancellationToken cancellationToken) =>
        _transcriptionClient.TranscribeAsync(audioStream, null, cancellationToken);
}
