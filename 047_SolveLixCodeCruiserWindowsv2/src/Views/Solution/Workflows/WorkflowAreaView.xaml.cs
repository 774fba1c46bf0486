using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Workflows
{
    /// <summary>
    /// A workflow's area: the help, the chat's focus line, the steps and transitions.
    /// </summary>
    public partial class WorkflowAreaView : BaseUserControl
    {
        public WorkflowAreaView()
        {
            InitializeComponent();
        }
    }
}
