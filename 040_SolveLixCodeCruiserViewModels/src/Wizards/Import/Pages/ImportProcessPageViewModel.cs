using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Registered scoped, as itself and as an import wizard page, so a generated factory can create
    /// it per wizard scope.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    [ResolveDependency(typeof(ImportProcessPageViewModel), typeof(ImportProcessPageViewModel))]
    [ResolveDependency(typeof(ImportProcessPageViewModel), typeof(SolveLix.ViewModels.Wizards.WizardPageViewModel<string, ImportWizardContext, ImportWizardContextChangedEventArgs>))]
    public sealed class ImportProcessPageViewModel : ImportWizardPageViewModel
    {
        #region Private properties

        private ISolutionCleanupService CleanupService { get; set; }

        private Task Task { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Init new instance of ImportProcessPageViewModel.
        /// </summary>
        public ImportProcessPageViewModel(ISolutionCleanupService cleanupService) : base("ImportProcess", Resources.ImportProcessPage_Caption, Resources.ImportProcessPage_Description, false, ImportWizardType.Classic)
        {
            CleanupService = cleanupService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes a wizard's "shown" action
        /// </summary>
        /// <param name="direction"></param>
        public override void Shown(WizardNavigation direction)
        {
            // The import runs only when this page is reached moving forward (064 passes the
            // navigation used); going back to it just shows the page.
            if (direction == WizardNavigation.Next)
            {
                Run();
            }

            base.Shown(direction);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes import process.
        /// </summary>
        private async void Run()
        {
            ShowProgress = true;
            Trace = new NotifedTrace();

            // Sync and cleanup run off the UI thread so the trace and progress flag can update
            // while they work. Any exception inside the task is caught and written to the trace,
            // so the awaited task itself completes.
            Task = Task.Factory.StartNew(() =>
            {
                try
                {
                    Trace.WriteLine(IsCreateSolutionMode? "Importing objects..." : "Synchronizing objects...");
                    // Objects are synced before cleanup, so cleanup sees the solution after the
                    // import.
                    Context.ImportManager.Sync(Trace);
                    Trace.WriteLine();
                    CleanupService.CleanUp(Context.ResultSolution, Trace);
                    Trace.WriteLine("Complete");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Operation failed: {ex.Message}");
                }
            });

            // While awaited, Task is non-null and CanLeave keeps the user on this page.
            await Task;

            ShowProgress = false;
            // Clearing Task re-enables leaving the page; it is cleared only after the await
            // returns.
            Task = null;

            // Result subscribers are told only after the task has completed.
            Context.RaiseChanges(ImportWizardContextChanges.Result);
        }

        #endregion

        #region Public properties

        private bool _showProgress;

        /// <summary>
        /// Gets or sets show progress flag.
        /// </summary>
        public bool ShowProgress
        {
            get => _showProgress;

            set
            {
                _showProgress = value;
                OnPropertyChanged(nameof(ShowProgress));
            }
        }

        private NotifedTrace _trace;

        /// <summary>
        /// Gets import trace
        /// </summary>
        public NotifedTrace Trace
        {
            get => _trace;

            private set
            {
                _trace = value;
                OnPropertyChanged(nameof(Trace));
            }
        }

        /// <summary>
        /// Returns true if user can navigate from this page to a specific direction
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool CanLeave(WizardNavigation direction)
        {
            // Leaving is blocked while an import task is in progress.
            return Task == null && base.CanLeave(direction);
        }

        #endregion
    }
}
