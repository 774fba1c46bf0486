using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Panes;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Common
{
    /// <summary>
    /// The AI chat pane: the conversation, the prompt box and the generation features to customize.
    /// </summary>
    public sealed class AiChatViewModel : NotifyObject, IAiChatViewModel
    {
        private readonly IAiChatOrchestrator _orchestrator;
        private readonly IAiChatMutationCoordinator _mutationCoordinator;
        private readonly AiServiceOptions _options;
        private readonly List<AiChatMessage> _history = new List<AiChatMessage>();
        private string _inputText;
        private bool _isProcessing;

        public AiChatViewModel(IAiChatOrchestrator orchestrator,
                               IAiChatMutationCoordinator mutationCoordinator,
                               IAiChatAttachmentTextExtractor attachmentTextExtractor,
                               IAiChatSpeechRecognizer speechRecognizer,
                               IOpenDialogService openDialogService,
                               AiServiceOptions options,
                               ISignInService signInService,
                               IWindowsService windowsService,
                               IDialogCommands dialogCommands,
                               IAiModelsCatalogClient modelsCatalogClient,
                               IEnvironmentService environmentService,
                               IViewModelSolutionService solutionService,
                               DocumentPanesViewModel documentPanes,
                               ICommandFactory commandFactory)
        {
            _orchestrator = orchestrator;
            _mutationCoordinator = mutationCoordinator;
            _options = options;
            SendCommand = commandFactory.CreateCommand("Send", () => _ = SubmitPromptAsync(InputText), () => !IsProcessing && !string.IsNullOrWhiteSpace(InputText));
            GenerationFeatures = new[]
            {
                Feature("Audit", () => options.GenerateAudit, v => options.GenerateAudit = v),
                Feature("Dashboards", () => options.GenerateDashboards, v => options.GenerateDashboards = v),
                Feature("StatusEnums", () => options.GenerateStatusEnums, v => options.GenerateStatusEnums = v),
                Feature("Charts", () => options.GenerateCharts, v => options.GenerateCharts = v),
                Feature("Enums", () => options.GenerateEnums, v => options.GenerateEnums = v),
            };
        }

        public ObservableCollection<AiChatMessageViewModel> Messages { get; } = new ObservableCollection<AiChatMessageViewModel>();

        public IReadOnlyList<AiModelToggleItemViewModel> GenerationFeatures { get; }

        public ICommand SendCommand { get; }

        public string InputText
        {
            get => _inputText;
            set { _inputText = value; OnPropertyChanged(); }
        }

        public bool IsProcessing
        {
            get => _isProcessing;
            private set { _isProcessing = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Sends the prompt with the conversation so far; the answer streams into a new assistant message.
        /// </summary>
        public async Task SubmitPromptAsync(string prompt)
        {
            if (IsProcessing || string.IsNullOrWhiteSpace(prompt))
                return;

            InputText = null;
            _history.Add(new AiChatMessage { Role = AiChatRole.User, Content = prompt });
            Messages.Add(new AiChatMessageViewModel(AiChatRole.User, prompt));
            var answer = new AiChatMessageViewModel(AiChatRole.Assistant, string.Empty);
            Messages.Add(answer);
            IsProcessing = true;
            try
            {
                var progress = new Progress<string>(text => answer.Text += text);
                var result = await _orchestrator.RunTurnAsync(_history, progress, CancellationToken.None);
                answer.StatusText = string.Join(Environment.NewLine, result.ToolTraces.Select(t => (t.Success ? "✓ " : "✗ ") + t.ToolName));
                _history.Add(new AiChatMessage { Role = AiChatRole.Assistant, Content = answer.Text });
                // Staged model changes are applied at the end of the assistant turn.
                _mutationCoordinator.ApplyStagedChanges();
            }
            catch (Exception ex)
            {
                answer.StatusText = ex.Message;
            }
            finally
            {
                IsProcessing = false;
            }
        }

        private static AiModelToggleItemViewModel Feature(string name, Func<bool> get, Action<bool> set)
        {
            var item = new AiModelToggleItemViewModel(name, name, get());
            item.SetChangeHandler(() => set(item.IsEnabled));
            return item;
        }
    }

    /// <summary>
    /// One message of the chat; the assistant's text grows while it streams.
    /// </summary>
    public sealed class AiChatMessageViewModel : NotifyObject
    {
        private string _text;
        private string _statusText;

        public AiChatMessageViewModel(AiChatRole role, string text)
        {
            Role = role;
            _text = text;
        }

        public AiChatRole Role { get; }

        public string Text
        {
            get => _text;
            set { _text = value; OnPropertyChanged(); }
        }

        public string StatusText
        {
            get => _statusText;
            set { _statusText = value; OnPropertyChanged(); }
        }
    }
}
