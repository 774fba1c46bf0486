using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.ViewModels.Build;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Panes;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.CodeCruiser.ViewModels.Services.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// The main window's DataContext: the solution, its tree, the document panes, the property,
    /// dependency and validation panes, the AI chat and the File, Build, Tools and Help menus.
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
                                  IAiModelsDialogViewModelFactory aiModelsFactory,
                                  ICodeCruiserDialogCommands dialogCommands,
                                  IMcpConnectionDetailsProvider mcpConnection,
                                  DocumentPanesViewModel documentPanes,
                                  ExceptionJournalService exceptionJournal,
                                  IVersionService versionService,
                                  IConfigurationService configurationService,
                                  ICheckForUpdatesService checkForUpdates,
                                  ICheckForUpdatesDialogService checkForUpdatesDialog)
        {
            SolutionService = solutionService;
            DocumentMapManager = documentMap;
            DocumentPanes = documentPanes;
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

            // The solution's own commands; Exit closes the window, which asks to save first.
            FileMenu = new[]
            {
                (ICustomCommand)solutionService.NewCommand,
                (ICustomCommand)solutionService.OpenBinaryCommand,
                (ICustomCommand)solutionService.OpenYamlProjectCommand,
                (ICustomCommand)solutionService.OpenRecentCommand,
                (ICustomCommand)solutionService.SaveCommand,
                (ICustomCommand)solutionService.SaveAsBinaryCommand,
                (ICustomCommand)solutionService.SaveAsYamlProjectCommand,
                (ICustomCommand)solutionService.CloseCommand,
                (ICustomCommand)solutionService.SynchronizeCommand,
                (ICustomCommand)solutionService.CleanUpCommand,
                commandFactory.CreateCommand(ConstHelper.MainMenuFile.LastExceptions, () => _windowsService.ShowDialog(new ExceptionJournalDialogViewModel(dialogCommands, exceptionJournal))),
                commandFactory.CreateCommand(ConstHelper.MainMenuFile.ExitCommand, () => MainWindowService?.Close())
            };
            ToolsMenu = new[]
            {
                commandFactory.CreateCommand(ConstHelper.MainMenuTools.SettingsCommand, () => _windowsService.ShowDialog(settingsFactory.Create()))
            };
            HelpMenu = new[]
            {
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.CheckForUpdates, () => CheckForUpdates(checkForUpdates, checkForUpdatesDialog)),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.McpConnection, () => _windowsService.ShowDialog(new McpConnectionDialogViewModel(dialogCommands, mcpConnection.GetDetails()))),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.PlanUsage, () => _windowsService.ShowDialog(new PlanUsageDialogViewModel(signInService, dialogCommands))),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.Models, () => ShowModels(aiModelsFactory)),
                commandFactory.CreateCommand(ConstHelper.MainMenuHelp.About, () => _windowsService.ShowDialog(new AboutDialogViewModel(dialogCommands, versionService, configurationService.IsBeta)))
            };
            Func<bool> hasSolution = () => SolutionService.HasSolution;
            BuildMenu = new[]
            {
                commandFactory.CreateCommand(ConstHelper.BuildCommands.Validate, Validate, hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExportLocal, () => Export(_exportFactory.CreateExportLocal()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExportRemote, () => Export(_exportFactory.CreateExportRemote()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.Preview, () => Export(_exportFactory.CreatePreview()), hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.ExtractCustomCode, ExtractCustomCode, hasSolution),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.SignIn, () => signInService.SignIn(), () => !signInService.IsSignedIn),
                commandFactory.CreateCommand(ConstHelper.BuildCommands.SignOut, signInService.SignOut, () => signInService.IsSignedIn)
            };

            solutionService.AddObserver(DocumentMapManager);
            solutionService.AddObserver(propertiesExplorer);
            solutionService.AddObserver(dependenciesExplorer);
        }

        public SolutionService SolutionService { get; }

        public SolutionMapViewModel DocumentMapManager { get; }

        /// <summary>
        /// The editor tabs of the document area.
        /// </summary>
        public DocumentPanesViewModel DocumentPanes { get; }

        public PropertiesExplorerViewModel PropertiesExplorer { get; }

        public DependenciesExplorerViewModel DependenciesExplorer { get; }

        public ValidationViewModel Validation { get; }

        public AiChatViewModel AiChat => _aiChat.Value;

        /// <summary>
        /// New, open, open recent (its parameter is the path), save, save as, close, synchronize,
        /// clean up, the exception journal, exit.
        /// </summary>
        public IReadOnlyList<ICustomCommand> FileMenu { get; }

        /// <summary>
        /// Validate, export locally or remotely, preview, extract custom code, sign in and out.
        /// </summary>
        public IReadOnlyList<ICustomCommand> BuildMenu { get; }

        /// <summary>
        /// Settings.
        /// </summary>
        public IReadOnlyList<ICustomCommand> ToolsMenu { get; }

        /// <summary>
        /// Check for updates, MCP connection, plan and usage, AI models, about.
        /// </summary>
        public IReadOnlyList<ICustomCommand> HelpMenu { get; }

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

        /// <summary>
        /// A new run replaces the previous results, shown in the validation pane.
        /// </summary>
        private void Validate()
        {
            Validation.Init();
            new PreBuilderValidationLogic(_validationService, Validation, SolutionService.Value).Validate(false);
            MainWindowService?.SelectValidationPane();
        }

        /// <summary>
        /// The provider's models load while the dialog shows; a chat already open then reads the
        /// settings the dialog saved.
        /// </summary>
        private void ShowModels(IAiModelsDialogViewModelFactory aiModelsFactory)
        {
            var dialog = aiModelsFactory.Create();
            _ = dialog.LoadAsync();
            _windowsService.ShowDialog(dialog);
            if (_aiChat.IsValueCreated)
                _aiChat.Value.ReloadModels();
        }

        /// <summary>
        /// The update prompt says whether a newer version is out; nothing shows when updates are
        /// off or the check fails.
        /// </summary>
        private static void CheckForUpdates(ICheckForUpdatesService checkForUpdates, ICheckForUpdatesDialogService dialog)
        {
            var updateInfo = checkForUpdates.Check();
            if (updateInfo != null)
                dialog.Show(updateInfo);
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
            confirmation.OriginPath = settings.OriginPath;
            if (_windowsService.ShowDialog(confirmation) != DialogResult.OK)
                return;

            var extract = _extractFactory.Create(confirmation.ExportPath, confirmation.OriginPath, confirmation.CustomCodePath);
            extract.Start();
            _windowsService.ShowDialog(extract);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(AiFeaturesEnabled));
        }
    }
}
