using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Wizards
{
    /// <summary>
    /// A wizard page's display name and banner texts.
    /// </summary>
    public partial class WizardPageView : BaseUserControl
    {
        public WizardPageView()
        {
            InitializeComponent();
        }
    }
}
