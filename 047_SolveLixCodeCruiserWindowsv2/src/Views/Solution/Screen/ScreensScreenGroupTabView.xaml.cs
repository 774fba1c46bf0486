/*
 * Code-behind for the screen group tab view; construction only runs InitializeComponent over the
 * BaseUserControl base.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for ScreensScreenGroupTabView.xaml
    /// </summary>
    public partial class ScreensScreenGroupTabView : BaseUserControl
    {
        public ScreensScreenGroupTabView()
        {
            InitializeComponent();
        }
    }
}
