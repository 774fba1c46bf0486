/*
 * Reloads the open solution on the WPF UI thread once an MCP tool has changed a project, and
 * routes tool errors to a desktop notifier. ScheduleReloadAfterMutation only queues work on the
 * dispatcher. The queued callback reads the mutation gate, the review service and the solution
 * service when it runs, not when it was queued. A reload that arrives during a later mutation or
 * an open review is therefore dropped rather than deferred.
 */
using System;
using System.Windows;
using System.Windows.Threading;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
    internal sealed class DesktopMcpAttachedProjectUiCoordinator : IMcpAttachedProjectUiCoordinator
    {
        private ISolutionService solutionService;
        private IProjectMutationGate mutationGate;
        private IMcpMutationReviewService mutationReviewService;
        private IWindowsService windowsService;
        private IDialogCommands dialogCommands;

        public DesktopMcpAttachedProjectUiCoordinator(
            ISolutionService solutionService,
            IProjectMutationGate mutationGate,
            IMcpMutationReviewService mutationReviewService,
            IWindowsService windowsService,
            IDialogCommands dialogCommands)
        {
            this.solutionService = solutionService;
            this.mutationGate = mutationGate;
            this.mutationReviewService = mutationReviewService;
            this.windowsService = windowsService;
            this.dialogCommands = dialogCommands;
        }

        public void ScheduleReloadAfterMutation(string projectPath)
        {
            // Without a running WPF Application there is no dispatcher to queue onto, so the
            // reload request is silently discarded.
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                return;
            }

            dispatcher.BeginInvoke(new Action(() =>
            {
                // These checks run on the UI thread at execution time. A pending or open review, a
                // mutation in progress, or no loaded solution each cancel this reload outright,
                // and nothing retries it later.
                if (mutationGate.IsMutationInProgress ||
                    mutationReviewService.HasPendingSession ||
                    mutationReviewService.IsReviewDialogOpen ||
                    !solutionService.HasSolution)
                {
                    return;
                }

                Solution solution = solutionService.Value as Solution;
                if (solution == null)
                {
                    return;
                }

                // A blank projectPath matches any open solution. Otherwise the paths must be equal
                // ignoring case, so a mutation to another project leaves the current one
                // untouched.
                if (!string.IsNullOrWhiteSpace(projectPath) &&
                    !string.Equals(solution.SolutionPath, projectPath, System.StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // Only a solution service that also implements IViewModelSolutionService can
                // reload. For any other implementation, the callback does nothing.
                if (solutionService is IViewModelSolutionService viewModelSolutionService)
                {
                    string currentSolutionPath = solution.SolutionPath;

                    if (!string.IsNullOrWhiteSpace(currentSolutionPath))
                    {
                        // ReOpen is used when a path is known; Reload is the fallback for a
                        // solution without a path.
                        viewModelSolutionService.ReOpen(currentSolutionPath);
                    }
                    else
                    {
                        viewModelSolutionService.Reload();
                    }
                }
            }));
        }

        public void ScheduleToolErrorNotification(
            string title,
            string toolName,
            string errorCode,
            string message,
            object details = null,
            Exception exception = null)
        {
            // All arguments are forwarded unchanged. Scheduling and display are left to
            // McpDesktopErrorNotifier, using the injected window and dialog services.
            McpDesktopErrorNotifier.ScheduleShow(
                windowsService,
                dialogCommands,
                title,
                toolName,
                errorCode,
                message,
                details,
                exception);
        }
    }
}
