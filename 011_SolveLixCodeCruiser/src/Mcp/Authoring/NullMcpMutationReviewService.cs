/*
 * No-op implementations for a host without a desktop UI. The coordinator ignores reload and error
 * notifications. The review service reports itself disabled with no session, staging solution or
 * paths, and approves every review request without showing anything.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Headless MCP host: never show desktop review UI.
/// </summary>
internal sealed class NullMcpAttachedProjectUiCoordinator : IMcpAttachedProjectUiCoordinator
{
    public void ScheduleReloadAfterMutation(string projectPath)
    {
    }

    public void ScheduleToolErrorNotification(string title, string toolName, string errorCode, string message,
        object details = null, System.Exception exception = null)
    {
    }
}

internal sealed class NullMcpMutationReviewService : IMcpMutationReviewService
{
    public bool IsEnabled => false;
    public bool HasPendingSession => false;
    public bool IsReviewDialogOpen => false;

    /// <summary>
    /// Starts no session, so the queries below report none.
    /// </summary>
    public void EnsureSessionStarted(ISolution liveSolution, string backupPath)
    {
    }

    public string TryGetSessionProjectPath() => null;

    public string TryGetSessionBackupPath() => null;

    public bool TryGetStagingSolution(out ISolution stagingSolution)
    {
        // Always false with a null solution.
        stagingSolution = null;
        return false;
    }

    public void RegisterMutation(string operation)
    {
    }

    public void ScheduleReviewDialog()
    {
    }

    public void ShowPendingReviewDialogNow()
    {
    }

    public void CancelScheduledReview()
    {
    }

    public void CompleteSession()
    {
    }

    /// <summary>
    /// Reports Approved at once, with no dialog shown.
    /// </summary>
    public McpMutationReviewDecision RequestUserReview()
        => McpMutationReviewDecision.Approved;

    public void ApplyReviewedChanges(McpMutationReviewSnapshot snapshot)
    {
    }

    public void DiscardPendingChanges()
    {
    }

    /// <summary>
    /// Returns a new empty snapshot rather than null.
    /// </summary>
    public McpMutationReviewSnapshot BuildReviewSnapshot()
        => new McpMutationReviewSnapshot();

    public string TryGetBaselineModuleName() => null;
}
