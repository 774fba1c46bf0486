/*
 * Code-behind for the parameters screen tab, whose constructor only loads the XAML layout into a
 * BaseUserControl.
 */
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen.Tabs;

/// <summary>
/// Interaction logic for ParametersScreenTabView.xaml
/// </summary>
public partial class ParametersScreenTabView : BaseUserControl
{
    public ParametersScreenTabView()
    {
        InitializeComponent();
    }
}
