namespace SolveLix.CodeCruiser.Mcp;

/// <summary>
/// Settings of the desktop MCP endpoint, bound from the configuration section "Mcp".
/// </summary>
internal sealed class McpOptions
{
    /// <summary>Off unless appsettings.json turns it on (Mcp:Enabled).</summary>
    public bool Enabled { get; set; }

    /// <summary>Listener address; its path is the only path answered.</summary>
    public string Endpoint { get; set; } = "http://127.0.0.1:5077/mcp";

    public bool RequireAuth { get; set; }

    /// <summary>Plain bearer token; when set, TokenHash is not consulted.</summary>
    public string? Token { get; set; }

    /// <summary>Hex SHA-256 of the UTF-8 bearer token.</summary>
    public string? TokenHash { get; set; }

    public bool AllowNonLocalRequests { get; set; }

    /// <summary>Folders a relative projectPath is resolved against; the first one wins.</summary>
    public List<string> AllowedProjectRoots { get; set; } = new();

    public bool RequireUserConfirmationBeforeSave { get; set; }

    public int ReviewDialogDebounceMilliseconds { get; set; } = 500;

    /// <summary>How staged changes are finalized when review is on.</summary>
    public McpReviewMode ReviewMode { get; set; }

    /// <summary>A write with dryRun false must also send confirmed true.</summary>
    public bool RequireDryRunForBatch { get; set; } = true;

    public bool AutoBackupBeforeMutation { get; set; } = true;

    public bool SaveOnlyWhenValid { get; set; }
}
