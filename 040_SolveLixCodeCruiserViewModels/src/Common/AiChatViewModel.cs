using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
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
        private readonly IAiChatAttachmentTextExtractor _attachmentTextExtractor;
        private readonly IAiChatSpeechRecognizer _speechRecognizer;
        private readonly IOpenDialogService _openDialogService;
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
            _attachmentTextExtractor = attachmentTextExtractor;
            _speechRecognizer = speechRecognizer;
            _openDialogService = openDialogService;
            // The task is discarded. SubmitPromptAsync reports its failures through StatusText or
            // the answer's status, not by throwing.
            SendCommand = commandFactory.CreateCommand("Send", () => _ = SubmitPromptAsync(InputText), () => !IsProcessing && !string.IsNullOrWhiteSpace(InputText));
            AttachCommand = commandFactory.CreateCommand("Attach", Attach, () => !IsProcessing);
            // It has no CanExecute, so attachments can be removed even while a turn is running.
            RemoveAttachmentCommand = commandFactory.CreateCommand<string>("RemoveAttachment", path => Attachments.Remove(path));
            VoiceCommand = commandFactory.CreateCommand("Voice", () => _ = RecognizeVoiceAsync(), () => !IsProcessing);
            // Each toggle writes into the shared AiServiceOptions, so a change applies to every
            // later generation, not only to this pane.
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

        /// <summary>
        /// Files sent with the next prompt: an image as a data URL, any other file as its text.
        /// </summary>
        public ObservableCollection<string> Attachments { get; } = new ObservableCollection<string>();

        public ICommand AttachCommand { get; }

        /// <summary>
        /// Takes the attachment's path as its parameter.
        /// </summary>
        public ICommand RemoveAttachmentCommand { get; }

        /// <summary>
        /// A recording of the prompt is transcribed into the input box.
        /// </summary>
        public ICommand VoiceCommand { get; }

        /// <summary>
        /// The models enabled in the AI models dialog, and the one in use.
        /// </summary>
        public IReadOnlyList<string> AvailableModels =>
            _options.EnabledModels.Concat(new[] { _options.Model })
                .Where(model => !string.IsNullOrWhiteSpace(model))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

        /// <summary>
        /// The model the next turns use.
        /// </summary>
        public string SelectedModel
        {
            get => _options.Model;
            // This writes the shared options object, so every other reader of
            // AiServiceOptions.Model sees the change too.
            set { _options.Model = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The AI models dialog changed the settings the picker reads.
        /// </summary>
        public void ReloadModels() => OnPropertiesChanged(nameof(AvailableModels), nameof(SelectedModel));

        private string _statusText;

        /// <summary>
        /// What went wrong with an attachment or a recording.
        /// </summary>
        public string StatusText
        {
            get => _statusText;
            private set { _statusText = value; OnPropertyChanged(); }
        }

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
            // This guard also covers direct calls while a turn runs; the command's CanExecute only
            // blocks the UI.
            if (IsProcessing || string.IsNullOrWhiteSpace(prompt))
                return;

            // Each file goes with the prompt: an image as a part of its own, other text below it.
            var message = new AiChatMessage { Role = AiChatRole.User, Content = prompt, Attachments = new List<AiChatAttachmentPayload>() };
            // All attachments are read before anything changes. If one fails, the input,
            // attachments and history stay as they were, so the user can retry.
            try
            {
                foreach (var path in Attachments)
                {
                    var payload = ReadAttachment(path);
                    message.Attachments.Add(payload);
                    // Other files are appended below the prompt under their name, e.g. a blank
                    // line, "[notes.txt]", then the extracted text.
                    if (!payload.IsImage)
                        message.Content += Environment.NewLine + Environment.NewLine + "[" + Path.GetFileName(path) + "]" + Environment.NewLine + payload.ExtractedText;
                }
            }
            catch (Exception ex)
            {
                StatusText = ex.Message;
                return;
            }

            // From here the prompt is committed: the input is cleared and the message stays in the
            // history even if the turn fails.
            InputText = null;
            Attachments.Clear();
            StatusText = null;
            _history.Add(message);
            // The pane shows the prompt as typed, without the attachment text appended for the
            // model.
            Messages.Add(new AiChatMessageViewModel(AiChatRole.User, prompt));
            var answer = new AiChatMessageViewModel(AiChatRole.Assistant, string.Empty);
            Messages.Add(answer);
            IsProcessing = true;
            try
            {
                // Progress posts each chunk to the synchronization context captured here, so the
                // answer grows on the thread that started the turn.
                var progress = new Progress<string>(text => answer.Text += text);
                var result = await _orchestrator.RunTurnAsync(_history, progress, CancellationToken.None);
                answer.StatusText = string.Join(Environment.NewLine, result.ToolTraces.Select(t => (t.Success ? "✓ " : "✗ ") + t.ToolName));
                // The streamed text becomes the assistant's reply in the history. A failed turn
                // adds none, leaving the user message unanswered there.
                _history.Add(new AiChatMessage { Role = AiChatRole.Assistant, Content = answer.Text });
                // Staged model changes are applied at the end of the assistant turn.
                _mutationCoordinator.ApplyStagedChanges();
            }
            catch (Exception ex)
            {
                // Any partly streamed text stays in the answer, with the error shown below it.
                answer.StatusText = ex.Message;
            }
            finally
            {
                // Reset in finally so Send, Attach and Voice become usable again whatever
                // happened.
                IsProcessing = false;
            }
        }

        private void Attach()
        {
            var path = _openDialogService.OpenFile("Attach file", null, "All files (*.*)|*.*");
            // The same path is not added twice. The comparison is ordinal, so the same file with
            // different letter case can still be added.
            if (!string.IsNullOrEmpty(path) && !Attachments.Contains(path))
                Attachments.Add(path);
        }

        private AiChatAttachmentPayload ReadAttachment(string path)
        {
            // The match ignores case: "Photo.JPG" gives "jpg" and is sent as
            // "data:image/jpeg;base64,…".
            var extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            if (extension is "png" or "jpg" or "jpeg" or "gif" or "webp" or "bmp")
            {
                var mediaType = extension == "jpg" ? "jpeg" : extension;
                // The whole file is read into memory, and base64 grows it by a third, e.g. 3 MB
                // becomes 4 MB of text.
                return new AiChatAttachmentPayload { IsImage = true, ImageDataUrl = $"data:image/{mediaType};base64,{Convert.ToBase64String(File.ReadAllBytes(path))}" };
            }

            // Any other extension, including none, goes to the text extractor; its exceptions end
            // up in StatusText through SubmitPromptAsync.
            return new AiChatAttachmentPayload { ExtractedText = _attachmentTextExtractor.ExtractText(path) };
        }

        private async Task RecognizeVoiceAsync()
        {
            var path = _openDialogService.OpenFile("Voice recording", null, "Audio (*.wav;*.mp3;*.m4a;*.ogg;*.webm)|*.wav;*.mp3;*.m4a;*.ogg;*.webm");
            if (string.IsNullOrEmpty(path))
                return;

            try
            {
                // The stream is closed when the try block ends, after recognition has finished.
                using var audio = File.OpenRead(path);
                var text = await _speechRecognizer.RecognizeAsync(audio, CancellationToken.None);
                // Recognized text is appended after a space to what is already typed; it does not
                // replace it.
                InputText = string.IsNullOrWhiteSpace(InputText) ? text : InputText + " " + text;
                StatusText = null;
            }
            catch (Exception ex)
            {
                StatusText = ex.Message;
            }
        }

        private static AiModelToggleItemViewModel Feature(string name, Func<bool> get, Action<bool> set)
        {
            // The initial state is read once; the toggle does not follow later changes made to the
            // option elsewhere.
            var item = new AiModelToggleItemViewModel(name, name, get());
            // The handler writes the item's current IsEnabled back to the option on each change.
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
