/*
 * Code-behind for the import wizard's load-and-compare progress page, whose only logic keeps an
 * output text box scrolled to the bottom as text changes.
 */
using System.Windows.Controls;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for LoadAndCompareProcessPageView.xaml
    /// </summary>
    public partial class LoadAndCompareProcessPageView : BaseUserControl
    {
        public LoadAndCompareProcessPageView()
        {
            // Loads the markup, which also wires the handler below.
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each text change; scrolling to the end keeps the latest output visible.
        /// </summary>
        private void TraceOutPutterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.ScrollToEnd();
        }
    }
}
