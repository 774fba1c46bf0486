using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ScreenBlocks;

/// <summary>
/// Interaction logic for DetailsScreenBlockView.xaml
/// </summary>
public partial class DetailsScreenBlockView : UserControl
{
    public DetailsScreenBlockView()
    {
        // Details content and bindings are declared entirely in the XAML.
        InitializeComponent();
    }
}
