using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// The validation pane: the messages of the last validation, filtered by severity.
    /// </summary>
    public partial class ValidationView : UserControl
    {
        public ValidationView()
        {
            InitializeComponent();
        }
    }
}
