/*
 * Code-behind for an import wizard page; its content comes from markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for DatabaseConnectionPageView.xaml
    /// </summary>
    public partial class DatabaseConnectionPageView : BaseUserControl
    {
        public DatabaseConnectionPageView()
        {
            // Builds the markup-declared element tree for this control.
            InitializeComponent();
        }
    }
}
