/*
 * Code-behind for the dashboard screen block view, whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks;

/// <summary>
/// Interaction logic for DashboardScreenBlockView.xaml
/// </summary>
public partial class DashboardScreenBlockView : UserControl
{
    public DashboardScreenBlockView()
    {
        InitializeComponent();
    }
}
