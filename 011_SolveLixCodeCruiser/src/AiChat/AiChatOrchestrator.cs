/*
 * Runs one assistant turn as a loop of chat completion requests. It builds a system prompt from
 * the options and the ticked features, appends the trimmed history, and offers every registered
 * MCP tool as a function. Each reply's text goes to the progress sink. Tool calls, whether native
 * or parsed out of the text, run in order through the executor, and their compacted results go
 * back as tool messages before the next request. The loop stops on a reply with no calls or after
 * the final round, and the returned result carries only the tool traces, not the text.
 */
using System.Net.Http;
using System.Text.Json;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// One assistant turn: the conversation goes to the provider's chat completions with the MCP tools
/// offered as functions; each tool call the reply asks for runs through the MCP tool executor and
/// its result goes back, until the reply carries no tool call.
/// </summary>
internal sealed class AiChatOrchestrator : IAiChatOrchestrator
{
    /// <summary>
    /// Used when MaxToolRounds is zero or negative; with 20 the loop makes up to 21 requests, and
    /// the last one offers no tools.
    /// </summary>
    private const int DefaultMaxToolRounds = 20;

    private readonly AiProviderHttpClient _client;
    private readonly CodeCruiserMcpToolRegistry _registry;
    private readonly McpToolExecutor _executor;
    private readonly AiServiceOptions _options;

    public AiChatOrchestrator(AiProviderHttpClient client, CodeCruiserMcpToolRegistry registry, McpToolExecutor executor, AiServiceOptions options)
    {
        _client = client;
        _registry = registry;
        _executor = executor;
        _options = options;
    }

    public async Task<AiChatTurnResult> RunTurnAsync(IReadOnlyList<AiChatMessage> history, IProgress<string> progress, CancellationToken cancellationToken)
    {
        // Messages are anonymous objects serialized straight into the request body, so their
        // property names must match the wire format (role, content, tool_calls, tool_call_id).
        var messages = new List<object>();
        // The features ticked under "Customize" in the chat pane go along with the system prompt.
        var features = new[]
            {
                ("audit", _options.GenerateAudit), ("dashboards", _options.GenerateDashboards), ("status enums", _options.GenerateStatusEnums),
                ("charts", _options.GenerateCharts), ("enums", _options.GenerateEnums)
            }
            .Where(f => f.Item2).Select(f => f.Item1).ToArray();
        // Null or blank entries drop out, so with no SystemPrompt and no features the prompt is
        // empty and no system message is sent; with only charts ticked, the added line reads "When
        // generating a project or entities, also generate: charts."
        var systemPrompt = string.Join(Environment.NewLine, new[]
            {
                _options.SystemPrompt,
                features.Length > 0 ? "When generating a project or entities, also generate: " + string.Join(", ", features) + "." : null
            }
            .Where(line => !string.IsNullOrWhiteSpace(line)));
        if (systemPrompt.Length > 0)
        {
            messages.Add(new { role = "system", content = systemPrompt });
        }

        messages.AddRange(AiChatContextBudget.BuildTrimmedHistory(history, _options));
        // Marks where this turn's tool exchange begins; it is passed together with the budget to
        // TrimToolTranscript after each round.
        var prefixCount = messages.Count;
        // The transcript budget is fixed once from the size of the prefix and is not recomputed as
        // rounds add messages.
        var transcriptBudget = AiChatContextBudget.ResolveToolTranscriptBudget(_options, AiChatContextBudget.EstimateChars(messages), 0);
        // InputSchema is a JSON string; deserializing it to a JsonElement makes it serialize as a
        // nested object rather than as a quoted string.
        var tools = _registry.GetAllDefinitions()
            .Select(d => new { type = "function", function = new { name = d.Name, description = d.Description, parameters = JsonSerializer.Deserialize<JsonElement>(d.InputSchema) } })
            .ToArray();
        var maxRounds = _options.MaxToolRounds > 0 ? _options.MaxToolRounds : DefaultMaxToolRounds;
        var traces = new List<AiChatToolTrace>();
        var wroteText = false;

        // The last round offers no tools, so the model has to answer in text.
        for (var round = 0; round <= maxRounds; round++)
        {
            // The client's serializer drops nulls, so tools is omitted on the final round or when
            // none are registered, and temperature is omitted unless Creativity is positive;
            // max_tokens is recomputed each round from the growing message list.
            var reply = await _client.SendAsync(HttpMethod.Post, "chat/completions", new
            {
                model = _options.Model,
                messages,
                tools = round < maxRounds && tools.Length > 0 ? tools : null,
                max_tokens = AiChatContextBudget.ResolveCompletionTokenBudget(_options, AiChatContextBudget.EstimateChars(messages)),
                temperature = _options.Creativity > 0 ? (decimal?)_options.Creativity : null
            }, cancellationToken).ConfigureAwait(false);

            // Only the first choice is read; a reply without choices or message throws here.
            var message = reply.GetProperty("choices")[0].GetProperty("message");
            var content = message.TryGetProperty("content", out var contentElement) && contentElement.ValueKind == JsonValueKind.String
                ? contentElement.GetString()
                : string.Empty;
            var calls = ReadToolCalls(message);
            if (calls.Count == 0)
            {
                // Local models may write their tool calls into the text instead.
                var parsed = AiChatDsmlToolCallParser.TryParse(content);
                calls = parsed.ToolCalls;
                content = parsed.CleanedContent;
            }
            else
            {
                // When native tool calls exist, any tool markup left in the text is removed before
                // the text is reported.
                content = AiChatDsmlToolCallParser.StripMarkup(content);
            }

            if (content.Length > 0)
            {
                // Text from a later round is separated from earlier text by a newline, so the sink
                // receives one continuous answer.
                progress?.Report(wroteText ? Environment.NewLine + content : content);
                wroteText = true;
            }

            if (calls.Count == 0)
            {
                break;
            }

            // The assistant message carrying the tool calls must come before the tool messages
            // that answer them, each matched by tool_call_id.
            messages.Add(new
            {
                role = "assistant",
                content,
                tool_calls = calls.Select(c => new { id = c.Id, type = "function", function = new { name = c.ToolName, arguments = c.ArgumentsJson } }).ToArray()
            });
            foreach (var call in calls)
            {
                // Calls run one after another in the order given; a tool that returns an error
                // still adds a trace with Success false and a tool message.
                var result = await _executor.InvokeAsync(call.ToolName, ParseArguments(call.ArgumentsJson), cancellationToken).ConfigureAwait(false);
                traces.Add(new AiChatToolTrace { ToolName = call.ToolName, Success = !result.IsError });
                messages.Add(new { role = "tool", tool_call_id = call.Id, content = AiChatToolResponseCompactor.Compact(result.Structured).GetRawText() });
            }

            AiChatContextBudget.TrimToolTranscript(messages, prefixCount, transcriptBudget);
        }

        return new AiChatTurnResult { ToolTraces = traces };
    }

    private static IReadOnlyList<AiChatToolCall> ReadToolCalls(JsonElement message)
    {
        // A message without a tool_calls array yields no calls, which sends RunTurnAsync to the
        // text parser.
        if (!message.TryGetProperty("tool_calls", out var toolCalls) || toolCalls.ValueKind != JsonValueKind.Array)
        {
            return Array.Empty<AiChatToolCall>();
        }

        // A call without an id gets a generated one, call_ followed by 32 hex digits, so its tool
        // message can still reference it; a call missing its function name throws.
        return toolCalls.EnumerateArray()
            .Select(c => new AiChatToolCall
            {
                Id = c.TryGetProperty("id", out var id) ? id.GetString() : $"call_{Guid.NewGuid():N}",
                ToolName = c.GetProperty("function").GetProperty("name").GetString(),
                ArgumentsJson = c.GetProperty("function").TryGetProperty("arguments", out var args) ? args.GetString() : null
            })
            .ToList();
    }

    /// <summary>Arguments that are not valid JSON reach the tool as no arguments.</summary>
    private static JsonElement ParseArguments(string argumentsJson)
    {
        try
        {
            // Null or blank arguments parse as an empty object; Clone keeps the element valid
            // after the document is disposed.
            using var document = JsonDocument.Parse(string.IsNullOrWhiteSpace(argumentsJson) ? "{}" : argumentsJson);
            return document.RootElement.Clone();
        }
        catch (JsonException)
        {
            // default is an undefined JsonElement, which is distinct from the empty object
            // returned for missing arguments.
            return default;
        }
    }
}
