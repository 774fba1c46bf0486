using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.ViewModels.Build;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// The main window's DataContext: the solution, its tree, the property, dependency and
    /// validation panes, the AI chat and the View and Build menus.
    /// </summary>
    public sealed class WorkspaceViewModel : NotifyObject, IWorkspaceViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly ISignInService _signInService;
        private readonly Lazy<AiChatViewModel> _aiChat;
        private readonly IWindowsService _windowsService;
        private readonly IValidationService _validationService;
        private readonly IExportAndBuildViewModelFactory _exportFactory;
        private readonly ISolutionExportSettingsService _exportSettingsService;
        private readonly IExtractCustomCodeConfirmationDialogViewModelFactory _extractConfirmationFactory;
        private readonly IExtractCustomCodeDialogViewModelFactory _extractFactory;

        public WorkspaceViewModel(SolutionService solutionService,
                                  SolutionMapViewModel documentMap,
                                  PropertiesExplorerViewModel propertiesExplorer,
                                  DependenciesExplorerViewModel dependenciesExplorer,
                                  ValidationViewModel validation,
                                  IAiChatViewModelFactory aiChatFactory,
                                  ISettingsService settingsService,
                                  ISignInService signInService,
                                  ICommandFactory commandFactory,
                                  IWindowsService windowsService,
                                  IValidationService validationService,
                                  IExportAndBuildViewModelFactory exportFactory,
                                  ISolutionExportSettingsService exportSettingsService,
                                  IExtractCustomCodeConfirmationDialogViewModelFactory extractConfirmationFactory,
                                  IExtractCustomCodeDialogViewModelFactory extractFactory,
                                  ISettingsViewModelFactory settingsFactory,
                                  ICodeCruiserDialogCommands dialogCommands,
                                  IMcpConnectionDetailsProvider mcpConnection)
        {
            SolutionService = solutionService;
            DocumentMapManager = documentMap;
            PropertiesExplorer = propertiesExplorer;
            DependenciesExplorer = dependenciesExplorer;
            Validation = validation;
            _settingsService = settingsService;
            _signInService = signInService;
            // The chat is built when its pane first asks for it.
            _aiChat = new Lazy<AiChatViewModel>(aiChatFactory.Create);

            _windowsService = windowsService;
            _validationService = validationService;
            _exportFactory = exportFactory;
            _exportSettingsService = exportSettingsService;
            _extractConfirmationFactory = extractConfirmationFactory;
            _extractFactory = extractFactory;

            ViewMenu = new[]
            {
                commandFactory.CreateCommand(ConstHelper.MainMenuTools.SettingsCommand, () => _windowsService.ShowDialog(settingsFactory.Create())),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.PlanUsage, () => _windowsService.ShowDialog(new PlanUsageDialogViewModel(signInService, dialogCommands))),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.McpConnection, () => _windowsService.ShowDialog(new McpConnectionDialogViewModel(dialogCommands, mcpConnection.GetDetails())))
            };
            Func<bool> hasSolution = () => SolutionService.HasSolution;
            BuildMenu = new[]
            {
                commandFactory.CreateCommand(ConstHelper.BuildCommands.Validate, Validate, hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExportLocal, () => Export(_exportFactory.CreateExportLocal()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExportRemote, () => Export(_exportFactory.CreateExportRemote()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.Preview, () => Export(_exportFactory.CreatePreview()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExtractCustomCode, ExtractCustomCode, hasSolution)
            };

            solutionService.AddObserver(DocumentMapManager);
            solutionService.AddObserver(propertiesExplorer);
            solutionService.AddObserver(dependenciesExplorer);
        }

        public SolutionService SolutionService { get; }

        public SolutionMapViewModel DocumentMapManager { get; }

        public PropertiesExplorerViewModel PropertiesExplorer { get; }

        public DependenciesExplorerViewModel DependenciesExplorer { get; }

        public ValidationViewModel Validation { get; }

        public AiChatViewModel AiChat => _aiChat.Value;

        /// <summary>
        /// Settings, plan and usage, MCP connection.
        /// </summary>
        public IReadOnlyList<ICustomCommand> ViewMenu { get; }

        /// <summary>
        /// Validate, export locally or remotely, preview, extract custom code.
        /// </summary>
        public IReadOnlyList<ICustomCommand> BuildMenu { get; }

        /// <summary>
        /// Set by the main window while it shows this workspace.
        /// </summary>
        public IMainWindowService MainWindowService { get; set; }

        /// <summary>
        /// The AI pane shows only when the account service is on.
        /// </summary>
        public bool AiFeaturesEnabled => _signInService.Enabled;

        public void LoadSettings()
        {
            _settingsService.SettingsChanged -= OnSettingsChanged;
            _settingsService.SettingsChanged += OnSettingsChanged;
            OnPropertyChanged(nameof(AiFeaturesEnabled));
        }

        public void SaveSettings()
        {
            _settingsService.Save();
        }

        private void Validate()
        {
            new PreBuilderValidationLogic(_validationService, Validation, SolutionService.Value).Validate(false);
        }

        /// <summary>
        /// The export dialog picks the module and its settings; its Export or Preview button runs
        /// the build dialog on the open solution.
        /// </summary>
        private void Export(object exportDialog)
        {
            if (_windowsService.ShowDialog(exportDialog) != DialogResult.Yes)
                return;

            var build = _exportFactory.CreateBuild(SolutionService.Value);
            _ = build.Start();
            _windowsService.ShowDialog(build);
        }

        /// <summary>
        /// Asks for the export and custom code folders (preset from the export settings), then
        /// extracts the changes made in the export against its origin.
        /// </summary>
        private void ExtractCustomCode()
        {
            var settings = _exportSettingsService.LoadSettings();
            var confirmation = _extractConfirmationFactory.Create(settings.ExportPath, settings.CustomCodePath);
            if (_windowsService.ShowDialog(confirmation) != DialogResult.OK)
                return;

            var extract = _extractFactory.Create(confirmation.ExportPath, settings.OriginPath, confirmation.CustomCodePath);
            extract.Start();
            _windowsService.ShowDialog(extract);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(AiFeaturesEnabled));
        }
    }
}
