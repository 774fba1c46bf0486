using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks;

/// <summary>
/// Interaction logic for GridScreenBlockView.xaml
/// </summary>
public partial class GridScreenBlockView : UserControl
{
    public GridScreenBlockView()
    {
        // Grid content and bindings are declared entirely in the XAML.
        InitializeComponent();
    }
}
