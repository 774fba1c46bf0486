using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// The provider's models, each with its toggle for the chat's picker, and the model in use. OK
    /// keeps the choice in the settings and in the user settings file.
    /// </summary>
    public sealed class AiModelsDialogViewModel : StandardDialogContentViewModel
    {
        private readonly IAiModelsCatalogClient _catalogClient;
        private readonly AiServiceOptions _options;
        private readonly IAiSettingsStore _settingsStore;
        private string _selectedModel;
        private string _statusMessage;

        public AiModelsDialogViewModel(ICodeCruiserDialogCommands commands, IAiModelsCatalogClient catalogClient, AiServiceOptions options, IAiSettingsStore settingsStore)
            : base(commands, DialogButtons.OkCancel)
        {
            _catalogClient = catalogClient;
            _options = options;
            _settingsStore = settingsStore;
            _selectedModel = options.Model;
        }

        public ObservableCollection<AiModelToggleItemViewModel> Models { get; } = new ObservableCollection<AiModelToggleItemViewModel>();

        public string SelectedModel
        {
            get => _selectedModel;
            set { _selectedModel = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Loading, or why the list could not be had.
        /// </summary>
        public string StatusMessage
        {
            get => _statusMessage;
            private set { _statusMessage = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// A model is on when the settings list it as enabled.
        /// </summary>
        public async Task LoadAsync()
        {
            StatusMessage = "Loading models…";
            try
            {
                var models = await _catalogClient.GetModelsAsync(CancellationToken.None);
                Models.Clear();
                foreach (var model in models)
                {
                    Models.Add(new AiModelToggleItemViewModel(model, model, _options.EnabledModels.Contains(model, StringComparer.OrdinalIgnoreCase)));
                }

                StatusMessage = null;
            }
            catch (Exception ex)
            {
                StatusMessage = ex.Message;
            }
        }

        /// <summary>
        /// Without a list from the provider the enabled models stay as they were.
        /// </summary>
        public override bool Pressed(IDialogCommand command)
        {
            if (command.Result == DialogResult.Ok)
            {
                if (Models.Count > 0)
                {
                    _options.EnabledModels = Models.Where(m => m.IsEnabled).Select(m => m.Id).ToList();
                }

                _options.Model = SelectedModel;
                _settingsStore.SaveModels(_options);
            }

            return base.Pressed(command);
        }
    }
}
