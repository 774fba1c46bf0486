/*
 * Dialog that runs the solution clean-up on a worker thread and writes its messages into its
 * trace. Start launches the task and raises IsRunning; once the task ends it writes either
 * "Completed" or the exception's message, then raises IsRunning again. While the task runs,
 * CanPress keeps Close disabled.
 */
using System.Threading.Tasks;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using SolveLix.ViewModels.Logging;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Runs the solution clean-up and shows its log; Close is blocked until it ends.
    /// </summary>
    public sealed class CleanUpDialogViewModel : StandardDialogContentViewModel
    {
        private readonly Solution _solution;
        private readonly ISolutionCleanupService _cleanupService;
        private Task _task;

        public CleanUpDialogViewModel(Solution solution, ISolutionCleanupService cleanupService, ICodeCruiserDialogCommands commands)
            : base(new[] { commands.Close }, commands.Close, commands.Close, false)
        {
            _solution = solution;
            _cleanupService = cleanupService;
        }

        public NotifedTrace Trace { get; } = new NotifedTrace();

        /// <summary>
        /// False before Start is called, and again after the task ends, whether it succeeded or
        /// threw.
        /// </summary>
        public bool IsRunning => _task != null && !_task.IsCompleted;

        /// <summary>
        /// Callers cannot await this async void method, so failures of the clean-up are caught
        /// inside and written to the trace.
        /// </summary>
        public async void Start()
        {
            _task = Task.Run(() => _cleanupService.CleanUp(_solution, Trace));
            OnPropertyChanged(nameof(IsRunning));
            try
            {
                await _task;
                Trace.WriteLine("Completed");
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            OnPropertyChanged(nameof(IsRunning));
        }

        public override bool CanPress(IDialogCommand command) => !IsRunning;
    }
}
