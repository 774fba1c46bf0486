using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Wizards
{
    /// <summary>
    /// A wizard's (or pages group's) pages: add, delete, move, rename.
    /// </summary>
    public partial class PagesWizardTabView : BaseUserControl
    {
        public PagesWizardTabView()
        {
            InitializeComponent();
        }
    }
}
