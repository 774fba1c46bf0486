/*
 * Code-behind for the screen group view; the constructor only loads its XAML markup on top of
 * BaseUserControl.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for ScreenGroupView.xaml
    /// </summary>
    public partial class ScreenGroupView : BaseUserControl
    {
        public ScreenGroupView()
        {
            InitializeComponent();
        }
    }
}
