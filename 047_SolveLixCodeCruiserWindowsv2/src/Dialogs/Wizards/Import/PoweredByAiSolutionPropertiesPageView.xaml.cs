/*
 * Code-behind for the import wizard's powered-by-AI solution properties page; its content comes
 * entirely from markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for PoweredByAiSolutionPropertiesPageView.xaml
    /// </summary>
    public partial class PoweredByAiSolutionPropertiesPageView : BaseUserControl
    {
        public PoweredByAiSolutionPropertiesPageView()
        {
            // Builds the page's markup-declared element tree.
            InitializeComponent();
        }
    }
}
