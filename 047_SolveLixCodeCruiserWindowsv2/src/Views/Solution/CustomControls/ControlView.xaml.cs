using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.CustomControls
{
    /// <summary>
    /// A control: its name.
    /// </summary>
    public partial class ControlView : BaseUserControl
    {
        public ControlView()
        {
            InitializeComponent();
        }
    }
}
