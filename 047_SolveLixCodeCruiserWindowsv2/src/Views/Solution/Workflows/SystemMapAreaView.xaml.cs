using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Workflows
{
    /// <summary>
    /// A module's system map: what the steps of its workflows refer to.
    /// </summary>
    public partial class SystemMapAreaView : BaseUserControl
    {
        public SystemMapAreaView()
        {
            InitializeComponent();
        }
    }
}
