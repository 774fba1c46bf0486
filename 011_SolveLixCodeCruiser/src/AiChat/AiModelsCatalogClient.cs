/*
 * Fetches the provider's model list with a single GET to models through the shared provider client
 * and returns each entry's id in response order.
 */
using System.Net.Http;
using System.Text.Json;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// The provider's model list (GET models, OpenAI-compatible: data[].id).
/// </summary>
internal sealed class AiModelsCatalogClient : IAiModelsCatalogClient
{
    private readonly AiProviderHttpClient _client;

    public AiModelsCatalogClient(AiProviderHttpClient client)
    {
        _client = client;
    }

    public async Task<IReadOnlyList<string>> GetModelsAsync(CancellationToken cancellationToken)
    {
        var answer = await _client.SendAsync(HttpMethod.Get, "models", null, cancellationToken).ConfigureAwait(false);
        // A reply without a data array, or an entry without an id, throws rather than returning a
        // partial list.
        return answer.GetProperty("data").EnumerateArray()
            .Select(model => model.GetProperty("id").GetString())
            .ToList();
    }
}
