/*
 * Code-behind for the import wizard's process view in its powered-by-AI variant; it keeps an
 * output text box scrolled to the end whenever its text changes.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for PoweredByAiImportProcessView.xaml
    /// </summary>
    public partial class PoweredByAiImportProcessView : BaseUserControl
    {
        public PoweredByAiImportProcessView()
        {
            // Loads the markup, which attaches the handler below.
            InitializeComponent();
        }

        /// <summary>
        /// Each text change triggers a scroll to the end, so the newest output remains visible.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.ScrollToEnd();
        }
    }
}
