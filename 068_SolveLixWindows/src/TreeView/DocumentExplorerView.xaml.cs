using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.Windows.TreeView;

/// <summary>
/// The project explorer: the tree of a document map with its selection, keyboard commands and
/// context menu.
/// </summary>
public partial class DocumentExplorerView : UserControl
{
    public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
        nameof(Model), typeof(IDocumentMapViewModel), typeof(DocumentExplorerView),
        new PropertyMetadata(null, (d, e) => ((DocumentExplorerView)d).DataContext = e.NewValue));

    public DocumentExplorerView()
    {
        InitializeComponent();
    }

    public IDocumentMapViewModel Model
    {
        get => (IDocumentMapViewModel)GetValue(ModelProperty);
        set => SetValue(ModelProperty, value);
    }

    /// <summary>
    /// The tree selects one item at a time; it is also the one item that Delete, Copy and Cut act
    /// on (SelectedItems).
    /// </summary>
    private void Tree_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (Model == null)
        {
            return;
        }

        Model.SelectedItems.Clear();
        if (e.NewValue is ITreeItemViewModel item)
        {
            Model.SelectedItems.Add(item);
            Model.SelectedItem = item;
        }
    }

    /// <summary>
    /// A right click selects the item under the mouse first, so the menu is built for it.
    /// </summary>
    private void Tree_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        for (var element = e.OriginalSource as DependencyObject; element != null; element = VisualTreeHelper.GetParent(element))
        {
            if (element is TreeViewItem treeViewItem)
            {
                treeViewItem.IsSelected = true;
                treeViewItem.Focus();
                return;
            }
        }
    }

    private void Tree_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
        if (Model == null)
        {
            e.Handled = true;
            return;
        }

        Model.RefreshContextMenu();
        var menu = Tree.ContextMenu;
        menu.Items.Clear();
        AddItems(menu.Items, Model.ContextMenuItems);
        // An empty menu is not shown.
        e.Handled = menu.Items.Count == 0;
    }

    private static void AddItems(ItemCollection target, IEnumerable<TreeContextCommandItem> items)
    {
        foreach (var item in items ?? new TreeContextCommandItem[0])
        {
            if (item.IsSeparator)
            {
                target.Add(new Separator());
                continue;
            }

            var menuItem = new MenuItem
            {
                Header = item.Header,
                Command = item.Command,
                CommandParameter = item.CommandParameter,
                IsEnabled = item.IsEnabled
            };
            AddItems(menuItem.Items, item.Children);
            target.Add(menuItem);
        }
    }
}
