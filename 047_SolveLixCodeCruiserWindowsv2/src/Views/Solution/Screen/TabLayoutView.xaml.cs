/*
 * Code-behind for the tab layout view, a plain UserControl whose constructor only loads its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for TabLayoutView.xaml
    /// </summary>
    public partial class TabLayoutView : UserControl
    {
        public TabLayoutView()
        {
            InitializeComponent();
        }
    }
}
