/*
 * Code-behind for the create wizard view, which only loads its XAML-defined layout.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class CreateWizardView : BaseUserControl
    {
        public CreateWizardView()
        {
            InitializeComponent();
        }
    }
}
