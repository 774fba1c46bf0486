/*
 * Turns a mouse click on the presentation tab into a selection in the solution map. The handler
 * hit-tests the point under the pointer and walks outward from the hit element through its
 * parents. Along the way it picks up the innermost tree item view model that is not a screen
 * block, plus a screen block property from a grid header cell or a DetailsGridControl context.
 * Select then finds the enclosing SolutionMapViewModel and sets its SelectedItem to that item.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks.Presentation;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using SolveLix.Windows.Controls;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SolveLix.ViewModels.TreeView;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SolveLix.CodeCruiser.ViewModels.Data;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen.Tabs;

/// <summary>
/// Interaction logic for PresentationScreenTabView.xaml
/// </summary>
public partial class PresentationScreenTabView : BaseUserControl
{
    public PresentationScreenTabView()
    {
        this.InitializeComponent();
    }

    private void PresentationScreenTabView_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        Point p = e.GetPosition(sender as UIElement);
        var r = VisualTreeHelper.HitTest(this, p);
        if (r != null)
        {
            // The hit element itself is put first, so the search runs from the innermost element
            // outward.
            var items = r.VisualHit.GetParents().OfType<FrameworkElement>().ToList();
            var fe = r.VisualHit as FrameworkElement;
            if (fe != null)
                items.Insert(0, fe);
            ITreeItemViewModel? treeViewModelItem = default;
            IScreenBlockPropertyViewModel? property = default;
            // If nothing triggers the break, treeViewModelItem keeps the last element's context,
            // which may be a screen block or null. The property is taken from the first match
            // found before the walk stops.
            foreach (var item in items)
            {
                treeViewModelItem = item.DataContext as ITreeItemViewModel;
                if (CheckExit(treeViewModelItem))
                    break;
                if (property == null)
                {
                    if (item is GridViewHeaderCell headerItem && headerItem.DataColumn != null)
                        property = headerItem.DataColumn.DataContext as IScreenBlockPropertyViewModel;
                    else if (item.DataContext is DetailsGridControl control)
                        property = control.Property;
                }
            }

            if (treeViewModelItem != null)
            {
                if (property != null)
                {
                    // When a column property belongs to a block region, the region and its fields
                    // folder are expanded so that the field's row shows. That field is then
                    // selected instead of the region.
                    if (treeViewModelItem is BlockRegionViewModel item && item.GetPropertyViewModel(property) is BlockRegionPropertyViewModel selectedPropertyViewModel)
                    {
                        item.IsExpanded = true;
                        item.FieldsFolder.IsExpanded = true;
                        this.Select(selectedPropertyViewModel);
                        return;
                    }
                }
                this.Select(treeViewModelItem);
            }
        }
    }

    private void Select(ITreeItemViewModel item)
    {
        // This tries the item's own parent chain first. If that has no map, it falls back to the
        // parent chain of the tab view model. If neither has one, nothing is selected.
        var repo = item.GetParent<SolutionMapViewModel>(false);
        if (repo == null)
        {
            var props = this.DataContext as PresentationScreenTabViewModel;
            repo = props?.Parent?.GetParent<SolutionMapViewModel>(false);
        }
        if (repo == null)
            return;
        repo.SelectedItem = item;
    }

    /// <summary>
    /// Returns true for a non-null tree item that is not a screen block. That is where the outward
    /// walk stops.
    /// </summary>
    private static bool CheckExit(ITreeItemViewModel treeViewModelItem) => treeViewModelItem is not IScreenBlockViewModel and not null;
}
