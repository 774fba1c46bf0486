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

internal sealed class McpRuntimeStatus : IMcpRuntimeStatus
{
    private volatile McpRuntimeState _state;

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
}
