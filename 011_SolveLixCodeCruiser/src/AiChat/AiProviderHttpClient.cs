using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Calls the OpenAI-compatible API of the AI provider in the settings: the Endpoint when one is set
/// (with the custom API key as bearer token), else the product's AI service through the signed-in
/// account.
/// </summary>
internal sealed class AiProviderHttpClient
{
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromMinutes(10) };
    private static readonly JsonSerializerOptions JsonOptions = new() { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

    private readonly AiServiceOptions _options;
    private readonly IServiceProvider _provider;

    public AiProviderHttpClient(AiServiceOptions options, IServiceProvider provider)
    {
        _options = options;
        _provider = provider;
    }

    /// <summary>
    /// Sends body (if any) as JSON to path (for example "chat/completions") and returns the JSON
    /// answer; an error status throws with the answer's text.
    /// </summary>
    public async Task<JsonElement> SendAsync(HttpMethod method, string path, object body, CancellationToken cancellationToken)
    {
        var endpoint = _options.Endpoint?.Trim();
        var direct = !string.IsNullOrEmpty(endpoint);
        if (!direct && AiProviderCatalog.IsCustom(_options.ProviderProfileId))
        {
            throw new InvalidOperationException("Custom AI mode requires Endpoint in Options.");
        }

        // The sign-in service is taken only on this path: a direct endpoint needs no account.
        var signInService = direct ? null : _provider.GetRequiredService<ISignInService>();
        if (!direct && !signInService.IsSignedIn)
        {
            throw new InvalidOperationException("Sign in with an AI-enabled subscription to use the AI assistant.");
        }

        var url = direct ? endpoint.TrimEnd('/') + "/" + path : "/api/billing/ai/" + path;
        if (direct && !string.IsNullOrWhiteSpace(_options.ApiVersion))
        {
            url += "?api-version=" + Uri.EscapeDataString(_options.ApiVersion.Trim());
        }

        using var request = new HttpRequestMessage(method, url);
        if (direct && !string.IsNullOrWhiteSpace(_options.CustomApiKey))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _options.CustomApiKey.Trim());
        }

        if (body != null)
        {
            request.Content = JsonContent.Create(body, options: JsonOptions);
        }

        using var response = direct
            ? await Http.SendAsync(request, cancellationToken).ConfigureAwait(false)
            : await signInService.SendAuthenticatedAsync(request, cancellationToken).ConfigureAwait(false);
        var json = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            throw new InvalidOperationException($"AI provider error {(int)response.StatusCode}: {json}");
        }

        using var document = JsonDocument.Parse(json);
        return document.RootElement.Clone();
    }
}
