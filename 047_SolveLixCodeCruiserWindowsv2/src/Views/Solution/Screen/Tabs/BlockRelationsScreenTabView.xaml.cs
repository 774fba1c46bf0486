/*
 * Code-behind for the block relations tab: it loads its XAML and turns a double-click on the grid
 * into an edit request on the tab's view model, when that model allows editing.
 */
using System.Windows.Input;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen.Tabs;

using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using SolveLix.Windows.Controls;

/// <summary>
/// Interaction logic for BlockRelationsScreenTabView.xaml
/// </summary>
public partial class BlockRelationsScreenTabView : BaseUserControl
{
    public BlockRelationsScreenTabView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The hard cast requires DataContext to be a BlockRelationsScreenTabViewModel.
    /// </summary>
    private BlockRelationsScreenTabViewModel ViewModel => (BlockRelationsScreenTabViewModel)this.DataContext;

    /// <summary>
    /// A double-click starts an edit only when the view model's CanEdit returns true.
    /// </summary>
    private void RadGridView_PreviewMouseDoubleClick_1(object sender, MouseButtonEventArgs e)
    {
        if (ViewModel.CanEdit())
            ViewModel.DoEdit();
    }
}
