/*
 * Keeps chat requests to the language model within configured size limits. BuildTrimmedHistory
 * filters stored chat messages, caps their count while pinning the latest assistant product plan,
 * and converts each one to an anonymous role/content object, adding image parts when there are
 * images. SanitizeMessagesForApi then forces every content to be non-null. The other helpers act
 * on that list of API message objects, estimating size as serialized JSON length. TrimHistory,
 * BuildCompactSummaryMessages and TrimToolTranscript shrink the list, and the last two treat the
 * first historyPrefixCount entries as a fixed prefix.
 */
using System.Text.Json;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using LlmConfigOptions = SolveLix.CodeCruiser.Services.Contracts.Configuration.AiServiceOptions;

namespace SolveLix.CodeCruiser.AiChat;

internal sealed class PlanScreenGroup
{
    public PlanScreenGroup(string group) => Group = group;

    public string Group { get; }

    public List<string> Screens { get; set; } = new();
}

internal static class AiChatContextBudget
{
    /// <summary>
    /// Matches the error text ignoring case; null, empty or whitespace text is never treated as a
    /// context-length error.
    /// </summary>
    public static bool IsContextLengthError(string error)
        => !string.IsNullOrWhiteSpace(error)
           && error.Contains("context_length_exceeded", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Either phrase counts, ignoring case; blank error text never matches.
    /// </summary>
    public static bool IsOutputTokenLimitError(string error)
        => !string.IsNullOrWhiteSpace(error)
           && (error.Contains("max_tokens was reached", StringComparison.OrdinalIgnoreCase)
               || error.Contains("max_completion_tokens", StringComparison.OrdinalIgnoreCase));

    public static List<object> BuildTrimmedHistory(
        IReadOnlyList<AiChatMessage> history,
        LlmConfigOptions options)
    {
        // Only user and assistant turns are kept, and assistant turns with blank content are
        // dropped; a blank user turn stays, and BuildApiHistoryMessage can still send its images.
        var messages = history
            .Where(message => message.Role is AiChatRole.User or AiChatRole.Assistant)
            .Where(message => message.Role != AiChatRole.Assistant || !string.IsNullOrWhiteSpace(message.Content))
            .ToArray();

        // Anchor the latest product plan (assistant output) so it survives history trimming.
        AiChatMessage productPlanAnchor = null;

        // Scans newest to oldest, so the anchor is the most recent plan-like assistant message;
        // the scan runs before the count cap so a plan outside the window is still found.
        for (var i = messages.Length - 1; i >= 0; i--)
        {
            if (messages[i].Role == AiChatRole.Assistant
                && AiChatNewProjectWorkflowHelper.LooksLikeProductPlan(messages[i].Content))
            {
                productPlanAnchor = messages[i];
                break;
            }
        }

        // A MaxHistoryMessages of zero or less disables the cap. Example: 30 messages with a cap
        // of 20 keep messages 10 to 29.
        if (options.MaxHistoryMessages > 0 && messages.Length > options.MaxHistoryMessages)
            messages = messages.Skip(messages.Length - options.MaxHistoryMessages).ToArray();

        // IndexOf compares references here; a dropped anchor is put back in front, so the result
        // can hold MaxHistoryMessages + 1 messages.
        if (productPlanAnchor != null && Array.IndexOf(messages, productPlanAnchor) < 0)
            messages = new[] { productPlanAnchor }.Concat(messages).ToArray();

        // Each message is cut to this many characters unless TruncateHistoryContent exempts it.
        var maxMessageChars = options.MaxHistoryMessageChars;
        return SanitizeMessagesForApi(
            messages.Select(message => BuildApiHistoryMessage(message, maxMessageChars)).Cast<object>().ToList());
    }

    public static List<object> SanitizeMessagesForApi(IReadOnlyList<object> messages)
    {
        var result = new List<object>(messages.Count);

        foreach (var message in messages)
            result.Add(SanitizeMessageForApi(message));

        return result;
    }

    /// <summary>
    /// Round-trips the message through a JSON node so a missing or null content becomes an empty
    /// string; the return value is a deserialized object, not the original anonymous type, while
    /// non-object JSON or any exception returns the input unchanged.
    /// </summary>
    private static object SanitizeMessageForApi(object message)
    {
        try
        {
            var json = JsonSerializer.SerializeToNode(message)!;

            if (json is not System.Text.Json.Nodes.JsonObject jsonObject)
                return message;

            if (!jsonObject.TryGetPropertyValue("content", out var content) || content == null ||
                content.GetValueKind() == JsonValueKind.Null)
            {
                jsonObject["content"] = string.Empty;
            }

            return JsonSerializer.Deserialize<object>(jsonObject.ToJsonString()) ?? message;
        }
        catch
        {
            return message;
        }
    }

    /// <summary>
    /// Without usable images the content is a plain string; with them it becomes an array holding a
    /// text part, omitted when the text is blank, followed by one image_url part per image with
    /// detail set to auto.
    /// </summary>
    private static object BuildApiHistoryMessage(AiChatMessage message, int maxMessageChars)
    {
        var role = message.Role == AiChatRole.Assistant ? "assistant" : "user";
        // Only image attachments that carry a data URL are sent; a null attachment list counts as
        // empty.
        var attachments = (message.Attachments ?? new List<AiChatAttachmentPayload>())
            .Where(attachment => attachment.IsImage && !string.IsNullOrWhiteSpace(attachment.ImageDataUrl))
            .ToArray();

        if (attachments.Length == 0)
        {
            var textContent = TruncateHistoryContent(message.Content ?? string.Empty, maxMessageChars, message);

            return new { role, content = textContent };
        }

        var parts = new List<object>();
        var text = TruncateHistoryContent(message.Content ?? string.Empty, maxMessageChars, message);

        if (!string.IsNullOrWhiteSpace(text))
            parts.Add(new { type = "text", text });

        foreach (var attachment in attachments)
        {
            parts.Add(new
            {
                type = "image_url",
                image_url = new
                {
                    url = attachment.ImageDataUrl,
                    detail = "auto"
                }
            });
        }

        return new { role, content = parts };
    }

    /// <summary>
    /// Uses MaxTokens when positive, otherwise 16384, and never returns less than
    /// minCompletionTokens; e.g. MaxTokens 0 with a minimum of 20000 gives 20000, and MaxTokens
    /// 4096 with a minimum of 0 gives 4096.
    /// </summary>
    public static int ResolveCompletionTokenBudget(
        LlmConfigOptions options,
        int estimatedPromptChars,
        int minCompletionTokens = 0)
    {
        const int defaultOutputTokens = 16384;
        var configured = options.MaxTokens > 0 ? options.MaxTokens : defaultOutputTokens;
        return Math.Max(minCompletionTokens, configured);
    }

    /// <summary>
    /// Keeps the history prefix plus only the newest message, dropping everything between. Example:
    /// 10 messages with a prefix of 4 yield messages 0 to 3 and 9. A non-positive prefix, or a list
    /// no longer than the prefix, comes back as an unchanged copy.
    /// </summary>
    public static List<object> BuildCompactSummaryMessages(
        IReadOnlyList<object> apiMessages,
        int historyPrefixCount)
    {
        if (apiMessages.Count == 0)
            return new List<object>();

        if (historyPrefixCount <= 0 || apiMessages.Count <= historyPrefixCount)
            return apiMessages.ToList();

        var result = apiMessages.Take(historyPrefixCount).ToList();
        result.Add(apiMessages[^1]);

        return result;
    }

    /// <summary>
    /// Characters left for the tool transcript after history, system prompt and an 8000-character
    /// completion reserve, floored at 8000. Example: MaxContextChars 100000, history 60000 and
    /// system prompt 30000 give 2000, which is raised to 8000. A non-positive MaxContextChars
    /// returns a fixed constant instead.
    /// </summary>
    public static int ResolveToolTranscriptBudget(
        LlmConfigOptions options,
        int historyChars,
        int systemPromptChars)
    {
        const int reserveForCompletion = 8000;

        if (options.MaxContextChars <= 0)
            return 536870911;

        var budget = options.MaxContextChars - historyChars - systemPromptChars - reserveForCompletion;
        return Math.Max(8000, budget);
    }

    /// <summary>
    /// Removes the oldest entries in place until only the last keepLastMessages remain, prefix
    /// entries included; zero or less means no limit.
    /// </summary>
    public static void TrimHistory(List<object> apiMessages, int keepLastMessages)
    {
        if (keepLastMessages <= 0 || apiMessages.Count <= keepLastMessages)
            return;

        var removeCount = apiMessages.Count - keepLastMessages;
        apiMessages.RemoveRange(0, removeCount);
    }

    /// <summary>
    /// Removes whole rounds after the history prefix, oldest first, until the estimated size of
    /// everything after the prefix fits maxSuffixChars; the prefix itself is never touched, and a
    /// non-positive limit disables trimming.
    /// </summary>
    public static void TrimToolTranscript(
        List<object> apiMessages,
        int historyPrefixCount,
        int maxSuffixChars)
    {
        if (maxSuffixChars <= 0 || apiMessages.Count <= historyPrefixCount)
            return;

        // Each pass re-serializes the whole suffix to measure it, and the loop ends only when the
        // suffix fits or is empty, so the newest message is removed too if it alone exceeds the
        // limit.
        while (apiMessages.Count > historyPrefixCount &&
               EstimateSuffixChars(apiMessages, historyPrefixCount) > maxSuffixChars)
        {
            if (!RemoveOldestToolRound(apiMessages, historyPrefixCount))
                break;
        }
    }

    /// <summary>
    /// Size is the character length of the JSON serialization, not a token count; a message that
    /// fails to serialize counts as 0.
    /// </summary>
    public static int EstimateChars(object message)
    {
        try
        {
            return JsonSerializer.Serialize(message).Length;
        }
        catch
        {
            return 0;
        }
    }

    public static int EstimateChars(IEnumerable<object> messages)
        => messages.Sum(EstimateChars);

    private static int EstimateSuffixChars(IReadOnlyList<object> apiMessages, int historyPrefixCount)
    {
        var sum = 0;

        for (var i = historyPrefixCount; i < apiMessages.Count; i++)
            sum += EstimateChars(apiMessages[i]);

        return sum;
    }

    /// <summary>
    /// Removes the first message after the prefix, then every consecutive tool-role message right
    /// behind it, so that message and its following tool replies go together; returns false only
    /// when the suffix is already empty.
    /// </summary>
    private static bool RemoveOldestToolRound(List<object> apiMessages, int historyPrefixCount)
    {
        if (apiMessages.Count <= historyPrefixCount)
            return false;

        apiMessages.RemoveAt(historyPrefixCount);

        while (historyPrefixCount < apiMessages.Count
               && TryGetRole(apiMessages[historyPrefixCount], out var role)
               && role == "tool")
        {
            apiMessages.RemoveAt(historyPrefixCount);
        }

        return true;
    }

    /// <summary>
    /// Gets the role by serializing and re-parsing the message, which works for anonymous and
    /// deserialized objects alike; a missing, non-string or blank role, or any exception, yields
    /// false.
    /// </summary>
    private static bool TryGetRole(object message, out string role)
    {
        role = null;

        try
        {
            using var document = JsonDocument.Parse(
                JsonSerializer.Serialize(message),
                new JsonDocumentOptions());

            if (document.RootElement.TryGetProperty("role", out var roleProperty) &&
                roleProperty.ValueKind == JsonValueKind.String)
            {
                role = roleProperty.GetString();
                return !string.IsNullOrWhiteSpace(role);
            }
        }
        catch
        {
            // ignore malformed messages during trimming
        }

        return false;
    }

    /// <summary>
    /// Three cases skip the character cap: assistant text that looks like a product plan, a user
    /// message with a non-image attachment that has extracted text, and a non-positive cap.
    /// </summary>
    private static string TruncateHistoryContent(string text, int maxChars, AiChatMessage message)
    {
        if (message.Role == AiChatRole.Assistant &&
            AiChatNewProjectWorkflowHelper.LooksLikeProductPlan(text))
        {
            return text;
        }

        if (message.Role == AiChatRole.User && HasFileAttachment(message))
            return text;

        if (maxChars <= 0)
            return text;

        return Truncate(text, maxChars);
    }

    private static bool HasFileAttachment(AiChatMessage message)
        => message.Attachments is { Count: > 0 } attachments
           && attachments.Any(attachment => !attachment.IsImage && !string.IsNullOrWhiteSpace(attachment.ExtractedText));

    private static string Truncate(string text, int maxChars)
    {
        if (string.IsNullOrEmpty(text) || text.Length <= maxChars)
            return text ?? string.Empty;

        // Example: a 5000-character text with maxChars 4000 keeps its first 4000 characters and
        // appends the marker, so the result is slightly longer than maxChars.
        return text[..maxChars] + "\n...[message truncated]";
    }
}
