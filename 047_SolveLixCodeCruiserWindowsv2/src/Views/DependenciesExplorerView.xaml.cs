using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// The dependencies pane: what the selected item depends on and what refers to it.
    /// </summary>
    public partial class DependenciesExplorerView : UserControl
    {
        public DependenciesExplorerView()
        {
            InitializeComponent();
        }
    }
}
