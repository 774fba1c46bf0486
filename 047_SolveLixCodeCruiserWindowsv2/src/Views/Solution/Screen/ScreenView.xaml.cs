/*
 * Code-behind for the screen view, built on BaseUserControl; its constructor just loads the XAML.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for ScreenView.xaml
    /// </summary>
    public partial class ScreenView : BaseUserControl
    {
        public ScreenView()
        {
            InitializeComponent();
        }
    }
}
