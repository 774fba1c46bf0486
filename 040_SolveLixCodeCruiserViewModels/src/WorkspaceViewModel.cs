using System;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Build;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// The main window's DataContext: the solution, its tree, the property, dependency and
    /// validation panes and the AI chat.
    /// </summary>
    public sealed class WorkspaceViewModel : NotifyObject, IWorkspaceViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly ISignInService _signInService;
        private readonly Lazy<AiChatViewModel> _aiChat;

        public WorkspaceViewModel(SolutionService solutionService,
                                  SolutionMapViewModel documentMap,
                                  PropertiesExplorerViewModel propertiesExplorer,
                                  DependenciesExplorerViewModel dependenciesExplorer,
                                  ValidationViewModel validation,
                                  IAiChatViewModelFactory aiChatFactory,
                                  ISettingsService settingsService,
                                  ISignInService signInService)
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

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(AiFeaturesEnabled));
        }
    }
}
