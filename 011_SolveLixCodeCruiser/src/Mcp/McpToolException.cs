namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// A tool failure with a code the MCP client can act on.
/// </summary>
internal sealed class McpToolException : Exception
{
    public McpToolException(string code, string message, object? details = null)
        : base(message)
    {
        Code = code;
        Details = details;
    }

    public string Code { get; }

    public object? Details { get; }
}
