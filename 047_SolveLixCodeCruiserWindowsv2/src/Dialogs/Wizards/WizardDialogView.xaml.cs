/*
 * Code-behind for the wizard dialog's host view; it only initializes its markup-declared content.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards
{
    public partial class WizardDialogView : BaseUserControl
    {
        public WizardDialogView()
        {
            InitializeComponent();
        }
    }
}
