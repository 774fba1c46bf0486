/*
 * Shapes what tools return. Success builds an anonymous object with ok true, while Error wraps a
 * code, a message and optional details in McpToolErrorResult, whose JSON property names are fixed
 * by attributes.
 */
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Builds the structured content that tools return.
/// </summary>
internal static class McpResultFactory
{
    /// <summary>
    /// The data argument is emitted under the name payload, and optional values left unset stay
    /// null.
    /// </summary>
    public static object Success(
        string operation,
        bool changeApplied,
        IEnumerable<string>? changedFiles = null,
        object? changedObjects = null,
        object? validation = null,
        string? backupPath = null,
        object? data = null,
        object? result = null) =>
        new
        {
            ok = true,
            operation,
            changeApplied,
            changedFiles,
            changedObjects,
            validation,
            backupPath,
            payload = data,
            result
        };

    public static McpToolErrorResult Error(string code, string message, object? details = null) =>
        new(code, message, details);
}

/// <summary>
/// A tool's answer that reports a failure; the executor turns it into an isError result.
/// </summary>
internal sealed class McpToolErrorResult
{
    public McpToolErrorResult(string code, string message, object? details)
    {
        Code = code;
        Message = message;
        Details = details;
    }

    /// <summary>
    /// Always false, so every error result serializes with ok set to false.
    /// </summary>
    [JsonPropertyName("ok")]
    public bool Ok => false;

    [JsonPropertyName("code")]
    public string Code { get; }

    [JsonPropertyName("message")]
    public string Message { get; }

    [JsonPropertyName("details")]
    public object? Details { get; }
}
