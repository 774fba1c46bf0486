/*
 * Code-behind for the import wizard's new solution properties page, which only loads its markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for NewSolutionPropertiesPageView.xaml
    /// </summary>
    public partial class NewSolutionPropertiesPageView : BaseUserControl
    {
        public NewSolutionPropertiesPageView()
        {
            // Builds this page's element tree from its markup.
            InitializeComponent();
        }
    }
}
