using System.Text.Json;

namespace SolveLix.CodeCruiser.Mcp.Tools;

/// <summary>
/// A tool as tools/list shows it: name, description and the JSON Schema of its arguments.
/// </summary>
internal sealed class McpToolDefinition
{
    public McpToolDefinition(string name, string description, string inputSchemaJson)
    {
        Name = name;
        Description = description;
        InputSchema = inputSchemaJson;
    }

    public string Name { get; }

    public string Description { get; }

    public string InputSchema { get; }
}

/// <summary>
/// A set of tools; Invoke runs the named one.
/// </summary>
internal interface IMcpToolGroup
{
    IEnumerable<McpToolDefinition> GetDefinitions();

    object? Invoke(string toolName, JsonElement arguments);
}

/// <summary>
/// Readers of tool arguments.
/// </summary>
internal static class McpJsonArguments
{
    /// <summary>Missing or null arguments become an empty object.</summary>
    public static JsonElement EnsureObject(JsonElement arguments) =>
        arguments.ValueKind == JsonValueKind.Object ? arguments : JsonDocument.Parse("{}").RootElement;

    public static string GetRequiredString(JsonElement args, string name)
    {
        var value = GetOptionalString(args, name);
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new McpToolException("InvalidArguments", $"'{name}' is required.");
        }

        return value;
    }

    public static string? GetOptionalString(JsonElement args, string name) =>
        args.ValueKind == JsonValueKind.Object && args.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    public static bool GetBool(JsonElement args, string name, bool defaultValue) =>
        args.ValueKind == JsonValueKind.Object && args.TryGetProperty(name, out var value) && value.ValueKind is JsonValueKind.True or JsonValueKind.False
            ? value.GetBoolean()
            : defaultValue;
}

/// <summary>
/// The readers the artifact and screen tools use: a missing string is null, a missing flag false.
/// </summary>
internal static class McpJsonToolArguments
{
    /// <summary>The first of the names that is present; later names are accepted spellings of the first.</summary>
    public static string? GetString(JsonElement args, params string[] names) =>
        names.Select(name => McpJsonArguments.GetOptionalString(args, name)).FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

    public static string GetRequired(JsonElement args, params string[] names) =>
        GetString(args, names) ?? throw new McpToolException("InvalidArguments", $"'{names[0]}' is required.");

    public static bool GetBool(JsonElement args, string name) => McpJsonArguments.GetBool(args, name, false);
}
