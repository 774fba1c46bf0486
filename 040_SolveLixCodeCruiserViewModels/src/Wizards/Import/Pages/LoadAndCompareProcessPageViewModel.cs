/*
 * Runs the load-and-compare stage of the classic import wizard on a background task, reporting
 * progress through a trace and a progress flag. Run optionally deploys the platform's
 * system-object initialization script. The import manager then loads, compares, generates domain
 * names and optionally translates display names, writing each step to the trace. While the task is
 * held in the Task property, CanLeave returns false, keeping the user on the page until the run
 * ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.Database.Contracts;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    [ResolveDependency(typeof(LoadAndCompareProcessPageViewModel), typeof(LoadAndCompareProcessPageViewModel))]
    [ResolveDependency(typeof(LoadAndCompareProcessPageViewModel), typeof(SolveLix.ViewModels.Wizards.WizardPageViewModel<string, ImportWizardContext, ImportWizardContextChangedEventArgs>))]
    public sealed class LoadAndCompareProcessPageViewModel : ImportWizardPageViewModel
    {
        #region Private properties

        private IDeploySqlScriptServiceFactory DeploySqlScriptServiceFactory { get; }

        /// <summary>
        /// Picks a script transformer by platform, so the shared initialization script can be
        /// adapted to the current connection before deployment.
        /// </summary>
        private readonly IDatabaseScriptSwitcher _databaseScriptSwitcher;

        private CodeCruiser.Database.Contracts.IOriginDatabaseSwitcher OriginDatabaseSwitcher { get; }
        
        /// <summary>
        /// Non-null only from the start of Run until its await finishes; CanLeave uses this as the
        /// busy signal.
        /// </summary>
        private Task Task { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Init new instance of LoadAndCompareProcessPageViewModel.
        /// </summary>
        public LoadAndCompareProcessPageViewModel(IDeploySqlScriptServiceFactory deploySqlScriptServiceFactory, IDatabaseScriptSwitcher databaseScriptSwitcher, CodeCruiser.Database.Contracts.IOriginDatabaseSwitcher originDatabaseSwitcher) : base ("LoadAndCompareProcess", Resources.LoadAndCompareProcessPage_Caption, Resources.LoadAndCompareProcessPage_Description, true, ImportWizardType.Classic)
        {
            _databaseScriptSwitcher = databaseScriptSwitcher;
            DeploySqlScriptServiceFactory = deploySqlScriptServiceFactory;
            OriginDatabaseSwitcher = originDatabaseSwitcher;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes a wizard's "shown" action
        /// </summary>
        /// <param name="direction"></param>
        public override void Shown(WizardNavigation direction)
        {
            // Loading starts only when the page is reached moving forward, the same as on the
            // import process page.
            if (direction == WizardNavigation.Next)
            {
                Run();
            }

            base.Shown(direction);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes load and compare process.
        /// </summary>
        private async void Run()
        {
            // A fresh trace replaces the previous one on every run, and the setter's change
            // notification rebinds the view, so a repeated forward visit starts with an empty log.
            ShowProgress = true;
            Trace = new NotifedTrace();

            Task = Task.Factory.StartNew(() =>
            {
                try
                {
                    Context.ImportManager.InitializeSystemObjects();

                    // Deployment needs both the user's ApplySystemObjects setting and the
                    // platform's SystemInitialization feature; if either is false the script step
                    // is skipped and loading starts at once.
                    if (Context.ImportManager.Settings.ApplySystemObjects && Context.DatabasePlatformManager.Features.SystemInitialization)
                    {
                        Trace.WriteLine("Applying system objects...");
                        var originDatabaseManager = OriginDatabaseSwitcher.Get(Context.DatabasePlatform);

                        // The using block disposes the deploy service even when Open, the script
                        // transform or Deploy throws; the exception then reaches the catch below.
                        using (var service = DeploySqlScriptServiceFactory.Create(Context.DatabaseConnectionSettings, Trace))
                        {
                            service.Open();

                            var script = originDatabaseManager.GetInitializationScript();
                            // The origin script passes through the platform's switcher with the
                            // connection settings, so the text deployed is the transformed one.
                            script = _databaseScriptSwitcher.Get(Context.DatabasePlatform).Transform(script, Context.DatabaseConnectionSettings);
                            service.Deploy(script, true);
                        }
                    }

                    Trace.WriteLine("Loading objects...");
                    Context.ImportManager.Load();

                    Trace.WriteLine("Comparing objects...");
                    Context.ImportManager.CompareObjects();

                    Trace.WriteLine("Generating new objects domain names...");
                    Context.ImportManager.GenerateDomainNames();

                    if (Context.ImportManager.Settings.TranslateDisplayNames)
                    {
                        Trace.WriteLine("Translating new objects display names...");
                        // Names are translated from en-US into the wizard's default culture; an
                        // unknown or null culture code makes GetCultureInfo throw, which lands in
                        // the catch and is written to the trace.
                        Context.ImportManager.TranslateObjectDisplayNames(CultureInfo.GetCultureInfo("en-US"), CultureInfo.GetCultureInfo(Context.DefaultCulture));
                    }

                    Trace.WriteLine("Complete");
                }
                catch (Exception ex)
                {
                    // Any failure ends the run here with only its message written to the trace;
                    // the task still completes normally, so the code after the await always runs
                    // and clears the busy state.
                    Trace.WriteLine($"Operation failed: {ex.Message}");
                }
            });

            // This first notification fires while the task may still be running, before its
            // results exist; the second one after the await reports the finished comparison.
            Context.RaiseChanges(ImportWizardContextChanges.ComparedObjects);
            await Task;

            ShowProgress = false;
            Task = null;

            Context.RaiseChanges(ImportWizardContextChanges.ComparedObjects);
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
            // While a run is in progress Task is set, so no direction is allowed, whatever the
            // base class would permit.
            return Task == null && base.CanLeave(direction);
        }

        /// <summary>
        /// Returns true if user can move to a specific direction.
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool GoFurther(WizardNavigation direction)
        {
            // The wizard skips a page that goes further: going back passes over this page and the
            // settings before it, and going forward again reloads.
            return direction == WizardNavigation.Back;
        }

        #endregion
    }
}
