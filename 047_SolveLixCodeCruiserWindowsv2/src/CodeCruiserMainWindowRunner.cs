/*
 * Starts the desktop application once the dependency container is built: the workspace loads its
 * settings, the main window is resolved and shown, the splash screen closes, and then a solution
 * may be opened. The solution comes either from the first command-line argument or from the
 * recent-solutions list when the settings ask for the last solution to be reopened. The splash is
 * closed only after the main window is visible, so some window stays on screen throughout
 * start-up.
 */
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.Common;
using SolveLix.Services.Contracts.Utils;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace SolveLix.CodeCruiser.Windows.v2
{
    public sealed class CodeCruiserMainWindowRunner : IMainWindowRunner
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IWorkspaceViewModel _workspace;

        public CodeCruiserMainWindowRunner(
            IServiceProvider serviceProvider,
            IWorkspaceViewModel workspace,
            ISettingsService settingsService,
            IViewModelSolutionService solutionService,
            ISolutionLayoutService solutionLayoutService)
        {
            _serviceProvider = serviceProvider;
            SettingsService = settingsService;
            SolutionService = solutionService;
            SolutionLayoutService = solutionLayoutService;
            _workspace = workspace;
        }

        private ISettingsService SettingsService { get; set; }
        private IViewModelSolutionService SolutionService { get; set; }
        private ISolutionLayoutService SolutionLayoutService { get; set; }

        /// <summary>
        /// Order matters here: settings are loaded before the window is shown, and the splash is
        /// disposed only after Show returns. Opening the solution comes last, so it runs with the
        /// main window already visible.
        /// </summary>
        public void Run(StartupEventArgs startupEventArgs, AnonymousDisposable splash)
        {
            StartupTrace.Write("MainWindowRunner: LoadSettings");
            _workspace.LoadSettings();
            StartupTrace.Write("MainWindowRunner: resolve MainWindow");
            var mainWindow = _serviceProvider.GetRequiredService<IMainWindowService>();
            StartupTrace.Write("MainWindowRunner: Show");
            mainWindow.Show(_workspace);
            splash.Dispose();
            OpenSolution(startupEventArgs);
            StartupTrace.Write("MainWindowRunner: done");
        }

        /// <summary>
        /// Only the first argument is considered, and only if it names an existing file. A
        /// directory argument or a missing path opens nothing, and it does not fall back to the
        /// recent list, because that branch is an else-if taken only when there are no arguments at
        /// all.
        /// </summary>
        private void OpenSolution(StartupEventArgs startupEventArgs)
        {
            string solutionPath = null;

            if (startupEventArgs.Args.Any())
            {
                if (File.Exists(startupEventArgs.Args[0]))
                {
                    solutionPath = startupEventArgs.Args[0];
                }
            }
            else if (SettingsService.Common.OpenLastSolution)
            {
                // Takes the first recent entry that still exists as either a directory or a file.
                // An empty list or one where every entry is gone gives null, so nothing is opened.
                solutionPath = SolutionLayoutService.RecentSolutions
                    .FirstOrDefault(f => Directory.Exists(f) || File.Exists(f));
            }

            if (solutionPath != null)
            {
                SolutionService.Open(solutionPath);
            }
        }
    }
}
