using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.ViewModels.Build;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.Common.Logging;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Progress;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Runs the current export module (local export, remote build or preview) on one solution and
    /// shows its log; a preview result opens the preview result dialog.
    /// </summary>
    public sealed class BuildDialogViewModel : StandardDialogContentViewModel
    {
        private readonly Solution _solution;
        private readonly ValidationViewModel _validation;
        private readonly IWindowsService _windowsService;
        private readonly IExportAndBuildViewModelFactory _factory;
        private readonly ILogger<BuildDialogViewModel> _logger;
        private readonly IExportModuleManager _exportModuleManager;
        private readonly ISolutionExportSettingsService _exportSettingsService;
        private readonly ISignInService _signInService;
        private bool _isRunning;

        public BuildDialogViewModel(Solution solution, ICodeCruiserDialogCommands commands, ValidationViewModel validation, IWindowsService windowsService,
                                    IExportAndBuildViewModelFactory factory, ILogger<BuildDialogViewModel> logger,
                                    IExportModuleManager exportModuleManager, ISolutionExportSettingsService exportSettingsService,
                                    ISignInService signInService)
            : base(new[] { commands.Close }, commands.Close, commands.Close, false)
        {
            _solution = solution;
            _validation = validation;
            _windowsService = windowsService;
            _factory = factory;
            _logger = logger;
            _exportModuleManager = exportModuleManager;
            _exportSettingsService = exportSettingsService;
            _signInService = signInService;
        }

        public NotifedTrace Trace { get; } = new NotifedTrace();

        public NotifedProgress Progress { get; } = new NotifedProgress();

        public bool IsRunning { get => _isRunning; private set { _isRunning = value; OnPropertyChanged(nameof(IsRunning)); } }

        /// <summary>
        /// The export result, null until a run succeeds.
        /// </summary>
        public IExportResult Result { get; private set; }

        /// <summary>
        /// Runs the export off the UI thread once the server has authorized it; a refusal and
        /// failures are written to the log and the validation pane, and the dialog can be closed
        /// once the run ends.
        /// </summary>
        public async Task Start()
        {
            var module = _exportModuleManager.Current;
            IsRunning = true;
            try
            {
                Trace.WriteLine($"{module.Name}: {_solution.Name}");
                var settings = _exportSettingsService.LoadSettings();
                Result = await Task.Run(() => _exportModuleManager.ExportAuthorized(_signInService, _solution, settings, Trace, Progress, CancellationToken.None));
                // A module gives no result when its export failed; the log above says why.
                if (Result == null)
                {
                    throw new InvalidOperationException("Export failed");
                }
                Trace.WriteLine("Completed");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Export of {Solution} failed", _solution.Name);
                Trace.WriteLine(ex.Message);
                _validation.Add(LogSeverity.Error, _solution.Name, module.Name, ex.Message);
            }
            finally
            {
                IsRunning = false;
            }

            if (Result?.PreviewUrl != null)
            {
                _windowsService.ShowDialog(_factory.CreatPreviewResult(_solution, Result));
            }
        }

        public override bool CanPress(IDialogCommand command) => !IsRunning;
    }
}
