using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks;

/// <summary>
/// Interaction logic for ChartScreenBlockView.xaml
/// </summary>
public partial class ChartScreenBlockView : UserControl
{
    public ChartScreenBlockView()
    {
        // Chart content and bindings are declared entirely in the XAML.
        this.InitializeComponent();
    }
}
