namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Starts the MCP listener once the desktop is up.
/// </summary>
internal interface IMcpHostStarter
{
    void RequestStart();
}

/// <summary>
/// How the process was started (console export or designer window).
/// </summary>
internal sealed class McpStartupContext
{
    public bool IsConsoleRun { get; init; }
}
