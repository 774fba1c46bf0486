/*
 * Classifies an incoming HTTP request for the MCP host by its URL path and JSON body: whether the
 * path is the configured endpoint, whether the body holds only notifications, and which method a
 * single request names. Malformed JSON doesn't throw out of these checks; it counts as not
 * notification-only and as having no method.
 */
using System.Text.Json;

namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Path and body checks the MCP host makes on each HTTP request.
/// </summary>
internal static class McpHttpTransport
{
    /// <summary>The endpoint's path without a trailing slash ("/mcp"); "/" for a bare host.</summary>
    public static string NormalizePathBase(string endpoint)
    {
        var path = new Uri(endpoint).AbsolutePath.TrimEnd('/');
        return path.Length == 0 ? "/" : path;
    }

    public static bool MatchesPath(string path, string pathBase)
    {
        if (pathBase == "/")
        {
            return true;
        }

        // Trailing slashes and case are ignored, so "/MCP/" matches "/mcp", but subpaths like
        // "/mcp/x" don't.
        return string.Equals(path.TrimEnd('/'), pathBase, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>True for a request or batch made only of notifications (no "id").</summary>
    public static bool IsNotificationOnly(string body)
    {
        try
        {
            using var document = JsonDocument.Parse(body);
            var root = document.RootElement;
            // An empty batch is not treated as notification-only.
            return root.ValueKind switch
            {
                JsonValueKind.Object => IsNotification(root),
                JsonValueKind.Array => root.GetArrayLength() > 0 && root.EnumerateArray().All(IsNotification),
                _ => false
            };
        }
        catch (JsonException)
        {
            return false;
        }
    }

    public static bool TryGetMethod(string body, out string? method)
    {
        method = null;
        try
        {
            using var document = JsonDocument.Parse(body);
            if (document.RootElement.ValueKind == JsonValueKind.Object &&
                document.RootElement.TryGetProperty("method", out var element) &&
                element.ValueKind == JsonValueKind.String)
            {
                method = element.GetString();
            }
        }
        catch (JsonException)
        {
        }

        return method != null;
    }

    /// <summary>
    /// Any "id" property, even one with a null value, makes the message a request that needs a
    /// reply.
    /// </summary>
    private static bool IsNotification(JsonElement message) =>
        message.ValueKind == JsonValueKind.Object &&
        message.TryGetProperty("method", out _) &&
        !message.TryGetProperty("id", out _);
}
