/*
 * Code-behind for an import wizard page that scrolls a text box to its end each time that box's
 * text changes, so the latest output stays in view.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for ImportProcessPageView.xaml
    /// </summary>
    public partial class ImportProcessPageView : BaseUserControl
    {
        public ImportProcessPageView()
        {
            // Must run before the named handler below can be attached by the markup.
            InitializeComponent();
        }

        /// <summary>
        /// Attached from markup; every text change triggers a scroll, so the view follows the
        /// newest output.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.ScrollToEnd();
        }
    }
}
