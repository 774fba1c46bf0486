using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Common.Logging;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Build
{
    /// <summary>
    /// Implements <c>IDefaultTreeViewLogger</c> for the validation tool window:
    ///   - <see cref="Init"/>    - clears accumulated messages and counters
    ///                             before a new validation/export round.
    ///   - <see cref="Add"/>     - appends a new <see cref="ValidationMessage"/>
    ///                             for a given <see cref="LogSeverity"/>.
    ///   - <see cref="Messages"/>- live, filtered (by visible severity) collection
    ///                             bound to the validation grid.
    ///   - counters              - <c>ErrorsCount</c>, <c>WarningsCount</c> and
    ///                             <c>InformationCount</c>.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class ValidationViewModel : NotifyObject, IDefaultTreeViewLogger
    {
        /// <summary>
        /// Counters tally every message added since Init, whatever the visible filter hides.
        /// </summary>
        int _errorsCount;
        int _warningsCount;
        int _informationCount;

        /// <summary>
        /// Bit mask of severities to show, seeded from settings in the constructor.
        /// </summary>
        LogSeverity _visibleSeverity;

        readonly List<ValidationMessage> _messages = new List<ValidationMessage>();

        public ValidationViewModel(ICommandFactory commandFactory, ISettingsService settingsService, ISelectedItemService selectedItemService, ITreeItemViewModelResolver treeItemViewModelResolver)
        {
            TreeItemViewModelResolver = treeItemViewModelResolver;
            SettingsService = settingsService;
            SelectedItemService = selectedItemService;
            // Written to the field, not the property, so construction neither saves settings nor
            // raises change notifications.
            _visibleSeverity = SettingsService.Common.VisibleLogSeverity;

            RegisterCommands(commandFactory);
        }

        private ISettingsService SettingsService { get; }

        private ISelectedItemService SelectedItemService { get; }

        private ITreeItemViewModelResolver TreeItemViewModelResolver { get; }

        /// <summary>
        /// Re-evaluated on each enumeration. A message shows when its severity shares a bit with
        /// the mask, so a mask with no bits set shows nothing.
        /// </summary>
        public IEnumerable<ValidationMessage> Messages => _messages.Where(m=>(m.Severity & VisibleSeverity) != 0);

        public ICommand NavigateToCommand { get; private set; }

        /// <summary>
        /// Messages are kept until you call <see cref="Init"/>.
        /// </summary>
        public LogSeverity VisibleSeverity
        {
            get => _visibleSeverity;
            set
            {
                // Each change, including every Show* checkbox toggle, is written to settings and
                // saved at once.
                _visibleSeverity = value;

                SettingsService.Common.VisibleLogSeverity = value;
                SettingsService.Save();

                OnPropertyChanged("VisibleSeverity");
                // Messages is a computed query and the Show* flags derive from the mask, so all
                // must be re-raised for bindings to refresh.
                OnPropertiesChanged("Messages", "ShowErrors", "ShowWarnings", "ShowInformation");
            }
        }

        public bool ShowErrors
        {
            get => VisibleSeverity.HasFlag(LogSeverity.Error);
            set => VisibleSeverity = ChangeSeverity(value, LogSeverity.Error);
        }

        public bool ShowWarnings
        {
            get => VisibleSeverity.HasFlag(LogSeverity.Warning);
            set => VisibleSeverity = ChangeSeverity(value, LogSeverity.Warning);
        }

        public bool ShowInformation
        {
            get => VisibleSeverity.HasFlag(LogSeverity.Information);
            set => VisibleSeverity = ChangeSeverity(value, LogSeverity.Information);
        }

        public int ErrorsCount
        {
            get => _errorsCount;
            private set
            {
                _errorsCount = value;
                OnPropertyChanged("ErrorsCount");
            }
        }

        public int WarningsCount
        {
            get => _warningsCount;
            private set
            {
                _warningsCount = value;
                OnPropertyChanged("WarningsCount");
            }
        }

        public int InformationCount
        {
            get => _informationCount;
            private set
            {
                _informationCount = value;
                OnPropertyChanged("InformationCount");
            }
        }

        /// <summary>
        /// Resets the logger between validation/export runs - clears
        /// accumulated <see cref="Messages"/> and zeroes the error/warning/info
        /// counters.
        /// </summary>
        public void Init()
        {
            // Init is the only place messages are removed; changing the filter never drops any.
            _messages.Clear();

            ErrorsCount = 0;
            WarningsCount = 0;
            InformationCount = 0;

            // Raised after the counters so the grid re-reads the now empty list.
            OnPropertyChanged("Messages");
        }

        /// <summary>
        /// Adds a new validation/log entry to the <see cref="Messages"/>
        /// collection and updates the matching severity counter. Optionally
        /// references the data item that triggered the message so the user
        /// can navigate to it from the validation panel.
        /// </summary>
        /// <param name="severity">Severity of the message (information,
        /// warning or error). Unknown values trigger an
        /// <see cref="ArgumentOutOfRangeException"/>.</param>
        /// <param name="objectName">Name of the object the message refers to.</param>
        /// <param name="componentName">Sub-component within that object.</param>
        /// <param name="message">Human-readable description.</param>
        /// <param name="data">Optional tree model whose underlying data
        /// triggered the message - when set, the
        /// <see cref="NavigateToCommand"/> can jump to it.</param>
        public void Add(LogSeverity severity, string objectName, string componentName, string message, ITreeItemModel data = null)
        {
            // Stored before the severity check, so a value the switch rejects stays in the list,
            // counts nowhere and raises no Messages notification.
            _messages.Add(new ValidationMessage(severity, objectName, componentName, message, data));

            // Only the three single values match; a combined flag value such as Warning with Error
            // falls to the default and throws.
            switch (severity)
            {
                case LogSeverity.Information:
                    InformationCount++;
                    break;
                case LogSeverity.Warning:
                    WarningsCount++;
                    break;
                case LogSeverity.Error:
                    ErrorsCount++;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(severity), severity, null);
            }

            // Raised on every add so a bound grid re-queries the filtered list.
            OnPropertyChanged("Messages");
        }

        /// <summary>
        /// Clears the flag's bit, then sets it back only when value is true. With mask 0b0110 and
        /// flag 0b0010, false gives 0b0100 and true leaves 0b0110.
        /// </summary>
        private LogSeverity ChangeSeverity(bool value, LogSeverity flag)
        {
            var currentValue = (int) VisibleSeverity;
            var flagValue = (int) flag;

            return (LogSeverity) ((currentValue & ~flagValue) | (value ? flagValue : 0));
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            // The command parameter is the grid's ValidationMessage; can-execute is decided per
            // message.
            NavigateToCommand = commandFactory.CreateCommand<ValidationMessage>("NavigateTo", DoNavigateToData, GetCanNavigateToData);
        }

        private bool GetCanNavigateToData(ValidationMessage message)
        {
            // A null message, as when no row is selected, also disables navigation.
            return message?.Data != null;
        }

        private void DoNavigateToData(ValidationMessage message)
        {
            // Repeats the can-execute test because Execute can be called without it.
            if (message.Data == null)
            {
                return;
            }

            var resolved = TreeItemViewModelResolver.Resolve(message.Data.TreeKey);
            // When the tree key resolves to nothing the current selection is left unchanged.
            if (resolved != null)
            {
                SelectedItemService.ChangeSelectedItem(new SelectedItemEventArgs(resolved, false, null));
            }
        }
    }
}
