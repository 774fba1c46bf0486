using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Agents
{
    /// <summary>
    /// A digital worker's area: the help, the chat's focus line and its policy.
    /// </summary>
    public partial class AgentAreaView : BaseUserControl
    {
        public AgentAreaView()
        {
            InitializeComponent();
        }
    }
}
