/*
 * Code-behind for the custom code extraction dialog view: it loads its XAML and keeps the output
 * text box scrolled to its end.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class ExtractCustomCodeDialogView : BaseUserControl
    {
        public ExtractCustomCodeDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrolls the text box that raised the event; a sender that is not a TextBox makes the
        /// cast throw.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            ((TextBox)sender).ScrollToEnd();
        }
    }
}
