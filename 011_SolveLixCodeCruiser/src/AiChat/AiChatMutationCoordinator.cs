using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// In the AiChat review mode the tools' changes wait in the MCP staging session; at the end of the
/// assistant turn they are committed (repair, loss check, save, UI reload).
/// </summary>
internal sealed class AiChatMutationCoordinator : IAiChatMutationCoordinator
{
    private readonly McpOptions _options;
    private readonly IMcpMutationReviewService _reviewService;
    private readonly IProjectMutationGate _mutationGate;
    private readonly Lazy<IMcpPendingMutationFinalizer> _finalizer;

    public AiChatMutationCoordinator(McpOptions options, IMcpMutationReviewService reviewService, IProjectMutationGate mutationGate,
        Lazy<IMcpPendingMutationFinalizer> finalizer)
    {
        _options = options;
        _reviewService = reviewService;
        _mutationGate = mutationGate;
        _finalizer = finalizer;
    }

    public void ApplyStagedChanges()
    {
        if (McpReviewModeScope.EffectiveMode(_options.ReviewMode) != McpReviewMode.AiChat ||
            !_reviewService.IsEnabled || !_reviewService.HasPendingSession)
        {
            return;
        }

        _mutationGate.RunMutationSync("ai_chat_auto_apply", () =>
        {
            if (_reviewService.TryGetStagingSolution(out var staging))
            {
                _finalizer.Value.CommitPendingChanges((Solution)staging, "ai_chat_auto_apply");
            }
        });
    }
}
