/*
 * Recovers tool calls from assistant text that writes them as tag-like invoke and parameter markup
 * instead of structured tool calls. TryParse finds each invoke block and turns its parameter tags
 * into a JSON arguments object via BuildArgumentsJson. It gives each call a fresh id and returns
 * the calls together with the text that StripMarkup leaves after removing thinking blocks and such
 * markup. The regexes accept both ASCII and full-width angle brackets and match
 * case-insensitively.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Both fields default to empty values, so a result for text without markup still has non-null
/// fields.
/// </summary>
internal sealed class AiChatDsmlParseResult
{
    public IReadOnlyList<AiChatToolCall> ToolCalls = Array.Empty<AiChatToolCall>();

    public string CleanedContent = string.Empty;
}

/// <summary>
/// Parses unofficial <c>&lt;dsml|invoke name="tool"...&gt;</c> blocks emitted by local LLMs
/// when the orchestrator is not using native <c>tool_calls</c> responses.
/// </summary>
internal static class AiChatDsmlToolCallParser
{
    /// <summary>
    /// Group 1 is the tool name and group 2 is the body up to the next invoke tag, a closing
    /// tool_calls or function_calls tag, or the end of input, so an unclosed invoke is still
    /// captured.
    /// </summary>
    private static readonly Regex InvokeBlockRegex = new(
        @"[<＜][^>]*?invoke\s+name=""([^""]+)""[^>]*[>＞]\s*(.*?)(?=[<＜][^>]*?invoke\s+name=|[<＜][^>]*?/(?:tool_calls|function_calls)[^>]*[>＞]|\z)",
        RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Group 1 is the parameter name, group 2 the optional string flag and group 3 the value, which
    /// ends at a closing parameter tag, the next parameter tag or the end of the body.
    /// </summary>
    private static readonly Regex ParameterRegex = new(
        @"[<＜][^>]*?parameter\s+name=""([^""]+)""(?:\s+string=""(true|false)"")?[^>]*[>＞]\s*(.*?)(?:[<＜][^>]*?/parameter[^>]*[>＞]|(?=[<＜][^>]*?parameter\s+name=)|\z)",
        RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static readonly Regex MarkupBlockRegex = new(
        @"[<＜][^>]*?(?:tool_calls|function_calls|invoke|parameter|DSML)[^>]*[>＞][\s\S]*?(?:[<＜][^>]*?/(?:tool_calls|function_calls|invoke|parameter)[^>]*[>＞]|(?=<[$＜]))",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static readonly Regex ThinkingBlockRegex = new(
        @"<(?:redacted_)?thinking>[\s\S]*?</(?:redacted_)?thinking>",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Cheap substring pre-check; any one of the three markers sends content through regex parsing,
    /// even if no invoke block then matches.
    /// </summary>
    public static bool ContainsToolCallMarkup(string content)
        => !string.IsNullOrWhiteSpace(content)
           && (content.Contains("invoke name=", StringComparison.OrdinalIgnoreCase)
               || content.Contains("DSML", StringComparison.OrdinalIgnoreCase)
               || content.Contains("<parameter", StringComparison.OrdinalIgnoreCase));

    public static AiChatDsmlParseResult TryParse(string content)
    {
        // Without markup the trimmed text comes back with no tool calls; null content gives an
        // empty string.
        if (string.IsNullOrWhiteSpace(content) || !ContainsToolCallMarkup(content))
        {
            return new AiChatDsmlParseResult
            {
                CleanedContent = content?.Trim() ?? string.Empty
            };
        }

        var toolCalls = new List<AiChatToolCall>();

        // One call per invoke match, and a block with a blank name is skipped; ids are GUID-based,
        // so parsing the same text twice gives different ids.
        foreach (Match invokeMatch in InvokeBlockRegex.Matches(content))
        {
            var toolName = invokeMatch.Groups[1].Value.Trim();

            if (string.IsNullOrWhiteSpace(toolName))
                continue;

            var argumentsJson = BuildArgumentsJson(invokeMatch.Groups[2].Value);

            toolCalls.Add(new AiChatToolCall
            {
                Id = $"call_{Guid.NewGuid():N}",
                ToolName = toolName,
                ArgumentsJson = argumentsJson
            });
        }

        return new AiChatDsmlParseResult
        {
            ToolCalls = toolCalls,
            CleanedContent = StripMarkup(content)
        };
    }

    /// <summary>
    /// Removes thinking blocks and DSML/tool-call markup from user-visible assistant text.
    /// </summary>
    public static string StripMarkup(string content)
    {
        if (string.IsNullOrWhiteSpace(content))
            return string.Empty;

        // Thinking blocks go first, then whole markup blocks with their content, then any stray
        // opening or closing tags left behind, so partial markup does not reach the visible text.
        var cleaned = ThinkingBlockRegex.Replace(content, string.Empty);
        cleaned = MarkupBlockRegex.Replace(cleaned, string.Empty);
        cleaned = Regex.Replace(
            cleaned,
            @"[<＜][^>]*?(?:tool_calls|function_calls|invoke|parameter|DSML)[^>]*[>＞]",
            string.Empty,
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        cleaned = Regex.Replace(
            cleaned,
            @"[<＜][^>]*?/(?:tool_calls|function_calls|invoke|parameter)[^>]*[>＞]",
            string.Empty,
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        return cleaned.Trim();
    }

    /// <summary>
    /// A value stays a string unless its tag says string="false", in which case it is parsed as
    /// JSON. Example: parameter count with string="false" and body 3 gives {"count":3}, while
    /// without the flag it gives {"count":"3"}. Names ignore case, so a repeated name keeps its
    /// last value.
    /// </summary>
    private static string BuildArgumentsJson(string invokeBody)
    {
        var arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        var hasParameters = false;

        foreach (Match parameterMatch in ParameterRegex.Matches(invokeBody))
        {
            hasParameters = true;

            var name = parameterMatch.Groups[1].Value.Trim();

            if (string.IsNullOrWhiteSpace(name))
                continue;

            var isStringValue = !string.Equals(
                parameterMatch.Groups[2].Value,
                "false",
                StringComparison.OrdinalIgnoreCase);

            var rawValue = parameterMatch.Groups[3].Value.Trim();

            arguments[name] = isStringValue
                ? rawValue
                : ParseJsonValue(rawValue);
        }

        // A body with no parameter tags that parses as a JSON object is passed through as the
        // arguments; otherwise, including on a parse failure, the result is the serialized
        // dictionary, {} when it is empty.
        if (!hasParameters)
        {
            var trimmedBody = invokeBody.Trim();

            if (trimmedBody.StartsWith("{", StringComparison.Ordinal) &&
                trimmedBody.EndsWith("}", StringComparison.Ordinal))
            {
                try
                {
                    using var document = JsonDocument.Parse(trimmedBody);
                    return document.RootElement.GetRawText();
                }
                catch (JsonException)
                {
                    // Fall through to empty arguments.
                }
            }
        }

        return JsonSerializer.Serialize(arguments);
    }

    /// <summary>
    /// Integers that fit a long become long and other numbers become double; arrays and objects are
    /// deserialized to a general object, text that is not valid JSON stays a raw string, and blank
    /// input gives an empty string.
    /// </summary>
    private static object ParseJsonValue(string rawValue)
    {
        if (string.IsNullOrWhiteSpace(rawValue))
            return string.Empty;

        try
        {
            using var document = JsonDocument.Parse(rawValue);
            return document.RootElement.ValueKind switch
            {
                JsonValueKind.String => document.RootElement.GetString(),
                JsonValueKind.Number => document.RootElement.TryGetInt64(out var longValue)
                    ? longValue
                    : document.RootElement.GetDouble(),
                JsonValueKind.True => true,
                JsonValueKind.False => false,
                JsonValueKind.Null => null,
                _ => JsonSerializer.Deserialize<object>(rawValue)
            };
        }
        catch (JsonException)
        {
            return rawValue;
        }
    }
}
