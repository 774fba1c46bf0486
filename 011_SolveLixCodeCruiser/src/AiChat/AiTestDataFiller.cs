/*
 * Sends one chat completion, with fixed instructions as the system message and the schema JSON as
 * the user message, and returns the reply's text unparsed.
 */
using System.Net.Http;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Thematic test data for an export's seed script from the AI provider: the tables go in as JSON,
/// the rows come back as {"Entity": [{"Field": value}]}.
/// </summary>
internal sealed class AiTestDataFiller : ITestDataAiFiller
{
    /// <summary>
    /// Row counts and key references come from the schema JSON; this text only asks the model to
    /// honour them and to answer with a single JSON object.
    /// </summary>
    private const string Instructions =
        "You fill databases with realistic test data that fits the application described. Answer with one JSON object only: " +
        "each table's entity name mapped to an array of its rows, each row an object of field name to value, " +
        "{\"Entity\": [{\"Field\": value}]}. Give every table the number of rows it asks for; a reference field holds the key " +
        "value of a row of the entity it references.";

    private readonly AiProviderHttpClient _client;
    private readonly AiServiceOptions _options;

    public AiTestDataFiller(AiProviderHttpClient client, AiServiceOptions options)
    {
        _client = client;
        _options = options;
    }

    public async Task<string> FillRowsJsonAsync(string schemaJson, Action<string> report, CancellationToken cancellationToken)
    {
        // No tools and no temperature are sent, and max_tokens is sized from the schema's
        // character count.
        var reply = await _client.SendAsync(HttpMethod.Post, "chat/completions", new
        {
            model = _options.Model,
            messages = new object[] { new { role = "system", content = Instructions }, new { role = "user", content = schemaJson } },
            max_tokens = AiChatContextBudget.ResolveCompletionTokenBudget(_options, schemaJson.Length)
        }, cancellationToken).ConfigureAwait(false);
        // Only the first choice's content is returned, unchecked, so any text around the JSON
        // reaches the caller as it is.
        return reply.GetProperty("choices")[0].GetProperty("message").GetProperty("content").GetString();
    }
}
