namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Who finalizes staged MCP changes: the review dialog, the AI chat at the end of its turn, or
/// nobody (committed at once).
/// </summary>
internal enum McpReviewMode
{
    Dialog,
    AiChat,
    AutoCommit
}

internal static class McpReviewModeScope
{
    /// <summary>The mode in force; nothing in the tree overrides the configured one.</summary>
    public static McpReviewMode EffectiveMode(McpReviewMode configured) => configured;
}
