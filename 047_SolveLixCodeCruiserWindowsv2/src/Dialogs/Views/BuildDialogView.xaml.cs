/*
 * Code-behind for the build dialog view: it loads its XAML and keeps the log text box scrolled to
 * its newest output.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class BuildDialogView : BaseUserControl
    {
        public BuildDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrolls the named LogTextBox to its end, whichever text box raised the event, so new log
        /// lines stay in view.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            LogTextBox.ScrollToEnd();
        }
    }
}
