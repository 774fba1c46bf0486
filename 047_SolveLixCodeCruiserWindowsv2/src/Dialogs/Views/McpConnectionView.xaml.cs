/*
 * Code-behind that copies two strings from the dialog's view model to the system clipboard when
 * their buttons are clicked. Both handlers read the view model through one DataContext cast, and
 * each does nothing when the view model is missing or its text is null or empty.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class McpConnectionView : BaseUserControl
    {
        public McpConnectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is null whenever DataContext is absent or is some other type, which the
        /// null-conditional checks below depend on.
        /// </summary>
        private McpConnectionDialogViewModel ViewModel => DataContext as McpConnectionDialogViewModel;

        private void CopyEndpoint_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ViewModel?.Endpoint))
            {
                Clipboard.SetText(ViewModel.Endpoint);
            }
        }

        private void CopyConfig_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ViewModel?.CursorConfigJson))
            {
                Clipboard.SetText(ViewModel.CursorConfigJson);
            }
        }
    }
}
