using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Applies or drops the changes staged in a review session (the authoring service does it).
/// </summary>
internal interface IMcpPendingMutationFinalizer
{
    void DiscardPendingChanges(Solution solution);

    object? CommitPendingChanges(Solution solution, string operation, Func<object?> payloadFactory = null);
}

/// <summary>
/// Brings the desktop UI in line after an MCP change: reloads the project, shows tool errors.
/// </summary>
internal interface IMcpAttachedProjectUiCoordinator
{
    void ScheduleReloadAfterMutation(string projectPath);

    void ScheduleToolErrorNotification(string title, string toolName, string errorCode, string message,
        object details = null, Exception exception = null);
}
