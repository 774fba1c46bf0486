/*
 * Code-behind for the import wizard's load-and-compare settings page; all content is declared in
 * markup.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for LoadAndCompareSettingsPageView.xaml
    /// </summary>
    public partial class LoadAndCompareSettingsPageView : BaseUserControl
    {
        public LoadAndCompareSettingsPageView()
        {
            // Creates the markup-declared elements for this page.
            InitializeComponent();
        }
    }
}
