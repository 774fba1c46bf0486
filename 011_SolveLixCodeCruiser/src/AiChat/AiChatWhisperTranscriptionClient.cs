/*
 * Sends recorded audio to the billing service's transcription endpoint through the signed-in
 * user's authenticated sender and returns the recognized text. TranscribeAsync rewinds the stream,
 * requires sign-in, and builds a multipart request with BuildRequest. It turns a non-success
 * status, or a reply without a string "text" property, into InvalidOperationException. In custom
 * provider mode, the request also carries the configured endpoint and API key as headers.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Services.Contracts;

using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.AiChat;

internal sealed class AiChatWhisperTranscriptionClient : IAiChatTranscriptionClient
{
    private readonly AiServiceOptions _options;
    private readonly ISignInService _signInService;
    private readonly ILogger<AiChatWhisperTranscriptionClient> _logger;

    public AiChatWhisperTranscriptionClient(
        AiServiceOptions options,
        ISignInService signInService,
        ILogger<AiChatWhisperTranscriptionClient> logger)
    {
        _options = options;
        _signInService = signInService;
        _logger = logger;
    }

    public async Task<string> TranscribeAsync(
        Stream audioStream,
        string fileName,
        CancellationToken cancellationToken = default)
    {
        // Rewinding sends a stream that has already been read from its start. A non-seekable
        // stream is sent from its current position.
        if (audioStream.CanSeek)
        {
            audioStream.Position = 0;
        }

        if (!_signInService.IsSignedIn)
        {
            throw new InvalidOperationException("Sign in with an AI-enabled subscription to use voice input.");
        }

        using var request = BuildRequest(audioStream, fileName);
        using var response = await _signInService.SendAuthenticatedAsync(request, cancellationToken).ConfigureAwait(false);
        // The body is read before the status check so that the error text can be logged and put
        // into the exception. JsonDocument.Parse throws when a successful reply is not JSON.
        var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogWarning("Whisper transcription failed: {Status} {Body}", (int)response.StatusCode, json);
            throw new InvalidOperationException($"Voice recognition error {(int)response.StatusCode}: {json}");
        }

        using var document = JsonDocument.Parse(json);
        if (document.RootElement.TryGetProperty("text", out var textElement)
            && textElement.ValueKind == JsonValueKind.String)
        {
            // An empty "text" string is returned as an empty result. Only a missing or non-string
            // "text" throws.
            return textElement.GetString() ?? string.Empty;
        }

        throw new InvalidOperationException("Voice recognition returned an empty result.");
    }

    private HttpRequestMessage BuildRequest(Stream audioStream, string fileName)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "/api/billing/ai/audio/transcriptions");
        // One fresh ID per request is sent as both the correlation and the iteration header.
        var correlationId = Guid.NewGuid().ToString("N");
        request.Headers.TryAddWithoutValidation("X-Correlation-ID", correlationId);
        request.Headers.TryAddWithoutValidation("X-Iteration-ID", correlationId);

        if (AiProviderCatalog.IsCustom(_options.ProviderProfileId))
        {
            // Both values are checked before any content is attached, so a missing endpoint or key
            // fails before the audio stream is wrapped.
            if (string.IsNullOrWhiteSpace(_options.Endpoint) || string.IsNullOrWhiteSpace(_options.CustomApiKey))
            {
                throw new InvalidOperationException("Custom AI mode requires Endpoint and API Key in Options.");
            }

            request.Headers.TryAddWithoutValidation("X-CC-Upstream-BaseUrl", _options.Endpoint.Trim());
            request.Headers.TryAddWithoutValidation("X-CC-Upstream-ApiKey", _options.CustomApiKey.Trim());
        }

        var content = new MultipartFormDataContent();
        // Disposing the request at the end of TranscribeAsync also disposes this content, and with
        // it the caller's audio stream.
        var fileContent = new StreamContent(audioStream);
        // The part is always labelled audio/wav whatever the file name says. A blank name falls
        // back to "voice-input.wav".
        fileContent.Headers.ContentType = new MediaTypeHeaderValue("audio/wav");
        content.Add(fileContent, "file", string.IsNullOrWhiteSpace(fileName) ? "voice-input.wav" : fileName);

        request.Content = content;
        return request;
    }
}
