/*
 * Declares a review session over changes to a live solution: EnsureSessionStarted takes the
 * solution and a backup path, RegisterMutation records named operations, and TryGetStagingSolution
 * hands out a staging copy when one exists. A review dialog can be scheduled, shown at once or
 * cancelled. RequestUserReview yields Approved or Rejected, and the changes are then applied from
 * a snapshot or discarded.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Services.Contracts.Mcp
{
    public interface IMcpMutationReviewService
    {
        bool IsEnabled { get; }
        bool HasPendingSession { get; }
        bool IsReviewDialogOpen { get; }
        void EnsureSessionStarted(ISolution liveSolution, string backupPath);
        string TryGetSessionProjectPath();
        string TryGetSessionBackupPath();
        bool TryGetStagingSolution(out ISolution stagingSolution);
        void RegisterMutation(string operation);
        void ScheduleReviewDialog();
        void ShowPendingReviewDialogNow();
        void CancelScheduledReview();
        void CompleteSession();
        McpMutationReviewDecision RequestUserReview();
        void ApplyReviewedChanges(McpMutationReviewSnapshot snapshot);
        void DiscardPendingChanges();
        McpMutationReviewSnapshot BuildReviewSnapshot();
        string TryGetBaselineModuleName();
    }

    public enum McpMutationReviewDecision
    {
        Approved,
        Rejected
    }
}
