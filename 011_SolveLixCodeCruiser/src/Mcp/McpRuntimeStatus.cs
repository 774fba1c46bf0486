using System.Text.Json;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp;

internal enum McpRuntimeState
{
    NotStarted,
    Starting,
    Started,
    Failed
}

/// <summary>
/// State of the MCP host as the desktop reports it.
/// </summary>
internal interface IMcpRuntimeStatus
{
    McpRuntimeState State { get; }

    void MarkStarting();

    void MarkStarted(string endpoint, int? toolCount);

    void MarkFailed(Exception exception, string message);

    void RecordToolError(string toolName, string message);
}

/// <summary>
/// Also the connection details that the MCP connection dialog shows.
/// </summary>
internal sealed class McpRuntimeStatus : IMcpRuntimeStatus, IMcpConnectionDetailsProvider
{
    private readonly McpOptions _options;
    private volatile McpRuntimeState _state;

    public McpRuntimeStatus(McpOptions options) => _options = options;

    public McpRuntimeState State => _state;

    public string? Endpoint { get; private set; }

    public int? ToolCount { get; private set; }

    public string? LastError { get; private set; }

    public void MarkStarting() => _state = McpRuntimeState.Starting;

    public void MarkStarted(string endpoint, int? toolCount)
    {
        Endpoint = endpoint;
        ToolCount = toolCount;
        _state = McpRuntimeState.Started;
    }

    public void MarkFailed(Exception exception, string message)
    {
        LastError = message + " " + exception.Message;
        _state = McpRuntimeState.Failed;
    }

    public void RecordToolError(string toolName, string message) => LastError = toolName + ": " + message;

    /// <summary>
    /// The endpoint the host listens at (the configured one until it starts) and a client
    /// configuration that points an MCP client at it.
    /// </summary>
    public McpConnectionDetails GetDetails()
    {
        var endpoint = Endpoint ?? _options.Endpoint;
        return new McpConnectionDetails
        {
            Enabled = _options.Enabled,
            Endpoint = endpoint,
            State = State.ToString(),
            StatusMessage = LastError,
            ToolCount = ToolCount,
            CursorConfigJson = JsonSerializer.Serialize(new { mcpServers = new { codecruiser = new { url = endpoint } } }, new JsonSerializerOptions { WriteIndented = true })
        };
    }
}
