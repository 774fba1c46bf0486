/*
 * Code-behind of the exception journal view; its constructor only loads the XAML-defined content.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class ExceptionJournalView : BaseUserControl
    {
        public ExceptionJournalView()
        {
            InitializeComponent();
        }
    }
}
