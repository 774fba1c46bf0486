/*
 * Code-behind for the clean-up dialog view: it loads its XAML and keeps the output box scrolled to
 * its end.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class CleanUpDialogView : BaseUserControl
    {
        public CleanUpDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrolls whichever text box raised the event; a sender that is not a TextBox makes the
        /// cast throw.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            ((TextBox)sender).ScrollToEnd();
        }
    }
}
