namespace SolveLix.CodeCruiser.Services.Contracts.Mcp
{
    /// <summary>
    /// Provides basic connection information for the CodeCruiser MCP server.
    /// </summary>
    public interface IMcpConnectionDetailsProvider
    {
        /// <summary>
        /// The provider exposes only this call, which returns all the details together in one
        /// object.
        /// </summary>
        McpConnectionDetails GetDetails();
    }
}
