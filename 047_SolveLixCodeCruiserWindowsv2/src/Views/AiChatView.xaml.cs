/*
 * Keeps a chat transcript scrolled to its newest content unless the user has scrolled away from
 * the bottom. The view takes an AiChatViewModel from its DataContext and subscribes to message
 * additions, to Text and StatusText changes on each message, and to IsProcessing; while
 * auto-follow is on, any of these requests a scroll to the bottom. Mouse-wheel and scroll events
 * turn auto-follow off when the user scrolls up, and back on when the view comes within a small
 * distance of the bottom. Scroll requests are queued on the dispatcher so they run after layout,
 * and a flag stops the resulting scroll event from changing auto-follow.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// Interaction logic for AiChatView.xaml
    /// </summary>
    public partial class AiChatView : UserControl
    {
        /// <summary>
        /// Distance from the bottom, in the scroll viewer's units, that still counts as at the
        /// bottom; for example, ScrollableHeight 500 and VerticalOffset 480 leave 20, which is
        /// within 24.
        /// </summary>
        private const double AutoScrollThreshold = 24;
        private AiChatViewModel _viewModel;
        /// <summary>
        /// Starts true so the first messages are followed without any user action.
        /// </summary>
        private bool _autoFollowBottom = true;
        /// <summary>
        /// Set only while ScrollToBottomCore scrolls, so that ScrollChanged event is not read as
        /// user scrolling.
        /// </summary>
        private bool _suppressScrollTracking;

        public AiChatView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += (_, _) => AttachViewModel();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AttachViewModel();
            ScrollToBottom(true);
        }

        private void AttachViewModel()
        {
            // Unhooks the previous view model and its messages first, so a replaced view model
            // stops driving this view and handlers are never attached twice.
            if (_viewModel != null)
            {
                _viewModel.Messages.CollectionChanged -= OnMessagesCollectionChanged;
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                foreach (var message in _viewModel.Messages)
                {
                    message.PropertyChanged -= OnMessagePropertyChanged;
                }
            }

            // A DataContext of another type leaves _viewModel null and nothing hooked.
            _viewModel = DataContext as AiChatViewModel;
            if (_viewModel == null)
            {
                return;
            }

            if (CustomizeDropDown.DropDownContent is FrameworkElement customizationEditor)
            {
                customizationEditor.DataContext = _viewModel;
            }

            CustomizeFeatureList.ItemsSource = _viewModel.GenerationFeatures;

            _viewModel.Messages.CollectionChanged += OnMessagesCollectionChanged;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            foreach (var message in _viewModel.Messages)
            {
                HookMessage(message);
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(AiChatViewModel.IsProcessing))
            {
                return;
            }

            // Reacts only when IsProcessing becomes true, not when it turns false.
            if (_viewModel?.IsProcessing == true && _autoFollowBottom)
            {
                ScrollToBottom();
            }
        }

        private void OnMessagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (AiChatMessageViewModel message in e.NewItems)
                {
                    HookMessage(message);
                }
            }

            if (_autoFollowBottom)
            {
                ScrollToBottom();
            }
        }

        private void HookMessage(AiChatMessageViewModel message)
        {
            // Removing before adding means a message hooked both on attach and on add still has
            // exactly one handler.
            message.PropertyChanged -= OnMessagePropertyChanged;
            message.PropertyChanged += OnMessagePropertyChanged;
        }

        private void OnMessagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_autoFollowBottom)
            {
                return;
            }

            if (e.PropertyName is nameof(AiChatMessageViewModel.Text) ||
                e.PropertyName is nameof(AiChatMessageViewModel.StatusText))
            {
                ScrollToBottom();
            }
        }

        private void ChatScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Positive Delta is a wheel-up turn, which leaves the bottom at once.
            if (e.Delta > 0)
            {
                _autoFollowBottom = false;
                return;
            }

            // Queued at Input priority so the check reads the offset after the wheel scroll has
            // been applied.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsNearBottom())
                {
                    _autoFollowBottom = true;
                }
            }), DispatcherPriority.Input);
        }

        private void ChatScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_suppressScrollTracking)
            {
                return;
            }

            // Any upward movement stops following; otherwise follow exactly when the view ends
            // near the bottom.
            if (e.VerticalChange < 0)
            {
                _autoFollowBottom = false;
                return;
            }

            _autoFollowBottom = IsNearBottom();
        }

        private void InputTextBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Shift+Enter is not handled, so the text box inserts a new line.
            if (e.Key != Key.Return || Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                return;
            }

            var command = _viewModel?.SendCommand;
            if (command == null || !command.CanExecute(null))
            {
                return;
            }

            // Enter is marked handled only when the command will run, so no line break reaches the
            // text.
            e.Handled = true;
            PrepareAutoFollowForSend();
            command.Execute(null);
        }

        private void SendButton_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on preview mouse-down, before the button's click executes the command, so the
            // position is read before the send.
            PrepareAutoFollowForSend();
        }

        private void PrepareAutoFollowForSend()
        {
            // Sending while scrolled far up leaves auto-follow off and does not jump the view.
            _autoFollowBottom = IsNearBottom();
            if (_autoFollowBottom)
            {
                ScrollToBottom(true);
            }
        }

        private bool IsNearBottom()
        {
            // Content that fits without scrolling counts as at the bottom.
            if (ChatScrollViewer.ScrollableHeight <= 0)
            {
                return true;
            }

            return ChatScrollViewer.ScrollableHeight - ChatScrollViewer.VerticalOffset <= AutoScrollThreshold;
        }

        private void ScrollToBottom(bool force = false)
        {
            if (!force && !_autoFollowBottom)
            {
                return;
            }

            if (_viewModel == null || _viewModel.Messages.Count == 0)
            {
                return;
            }

            // Queued at two priorities so the scroll is repeated after pending work at each level
            // has run, catching content measured late.
            Dispatcher.BeginInvoke(() => ScrollToBottomCore(force), DispatcherPriority.Loaded);
            Dispatcher.BeginInvoke(() => ScrollToBottomCore(force), DispatcherPriority.Render);
        }

        private void ScrollToBottomCore(bool force)
        {
            // Checked again because the user may have scrolled away or the messages may have been
            // cleared before this queued call runs.
            if (!force && !_autoFollowBottom)
            {
                return;
            }

            if (_viewModel == null || _viewModel.Messages.Count == 0)
            {
                return;
            }

            // Forces layout so ScrollableHeight includes newly added or grown messages before
            // scrolling.
            ChatItemsControl.UpdateLayout();
            ChatScrollViewer.UpdateLayout();

            _suppressScrollTracking = true;
            // The finally block clears the flag even if the scroll throws.
            try
            {
                ChatScrollViewer.ScrollToEnd();
            }
            finally
            {
                _suppressScrollTracking = false;
            }
        }
    }
}
