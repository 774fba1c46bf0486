/*
 * Builds a tree item's context menu from the request's document map: an Add submenu, Delete when
 * the map allows removal, then Copy, Cut and Paste, each only when its command can execute. Add
 * entries are filtered by visibility and by TreeAddMenuPolicy, flattened one level where they have
 * visible sub-items, sorted by the selected item's SupportedChildren order and then by header, and
 * turned recursively into submenus or actions. Every Add action shares the map's AddChildCommand
 * and passes its add-new entry as the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>Builds the context menu commands (add, delete, copy, cut, paste) for document-map tree items.</summary>
public sealed class CommonTreeContextCommandProvider : ITreeContextCommandProvider
{
    /// <summary>
    /// Only a null item is refused.
    /// </summary>
    public bool CanProvide(ITreeItemViewModel item) => item != null;

    public IEnumerable<TreeContextCommandItem> GetCommands(TreeContextMenuRequest request)
    {
        var map = request.DocumentMap;
        var commands = new List<TreeContextCommandItem>();
        var addChildren = BuildAddChildren(map, request.SelectedItem).ToList();
        if (addChildren.Count > 0)
        {
            commands.Add(TreeContextCommandItem.SubMenu("Add", addChildren, TreeContextMenuIcons.Add));
        }

        if (map.CanRemoveItem)
        {
            commands.Add(TreeContextCommandItem.Action(
                "Delete",
                map.RemoveChildCommand,
                icon: TreeContextMenuIcons.Delete));
        }

        // The separator appears only after Add or Delete, splitting structural edits from
        // clipboard commands, so a menu with only clipboard entries starts without one.
        if (commands.Count > 0)
        {
            commands.Add(TreeContextCommandItem.Separator());
        }

        // The clipboard commands are probed with a null parameter, matching how they are added
        // without one.
        if (map.CopyItemCommand.CanExecute(null))
        {
            commands.Add(TreeContextCommandItem.Action(
                "Copy",
                map.CopyItemCommand,
                icon: TreeContextMenuIcons.Copy));
        }

        if (map.CutItemCommand.CanExecute(null))
        {
            commands.Add(TreeContextCommandItem.Action(
                "Cut",
                map.CutItemCommand,
                icon: TreeContextMenuIcons.Cut));
        }

        if (map.PasteItemCommand.CanExecute(null))
        {
            commands.Add(TreeContextCommandItem.Action(
                "Paste",
                map.PasteItemCommand,
                icon: TreeContextMenuIcons.Paste));
        }

        return commands;
    }

    private static IEnumerable<TreeContextCommandItem> BuildAddChildren(
        IDocumentMapViewModel map,
        ITreeItemViewModel? selectedItem)
    {
        if (!map.CanAddItem || map.AddNewItems == null)
        {
            yield break;
        }

        // With no selection or no SupportedChildren, the order is empty, every entry ranks
        // int.MaxValue, and sorting falls back to header alone.
        var order = selectedItem?.SupportedChildren ?? Array.Empty<Type>();

        // For example, with order [A, B], B entries get rank 1, A entries rank 0, and unlisted
        // types rank last; ties sort by header ignoring case.
        var entries = map.AddNewItems
            .OfType<AddNewByViewModelTypeViewModel>()
            .Where(i => i.IsVisible && !TreeAddMenuPolicy.IsHiddenFromAddMenu(i.ViewModelType))
            .SelectMany(ExpandForAddMenu)
            .OrderBy(e => IndexIn(order, e.childType))
            .ThenBy(e => e.item.Header, StringComparer.OrdinalIgnoreCase);

        foreach (var entry in entries)
        {
            yield return ToMenuItem(map.AddChildCommand, entry.item);
        }
    }

    private static IEnumerable<(AddNewViewModel item, Type childType)> ExpandForAddMenu(
        AddNewByViewModelTypeViewModel addItem)
    {
        var children = addItem.SubItems?
            .Where(i => i.IsVisible)
            .ToList();
        if (children is { Count: > 0 })
        {
            foreach (var child in children)
            {
                // Visible sub-items replace their parent entry but carry the parent's
                // ViewModelType, so they sort together at the parent's position.
                yield return (child, addItem.ViewModelType);
            }
        }
        else
        {
            yield return (addItem, addItem.ViewModelType);
        }
    }

    /// <summary>Sort position by the parent's declared <see cref="ITreeItemViewModel.SupportedChildren"/> order.</summary>
    private static int IndexIn(Type[]? order, Type viewModelType)
    {
        if (order == null || viewModelType == null)
        {
            return int.MaxValue;
        }

        var index = Array.IndexOf(order, viewModelType);
        // IndexOf returns -1 for unlisted types; mapping that to int.MaxValue puts them after
        // listed ones instead of first.
        return index >= 0 ? index : int.MaxValue;
    }

    private static TreeContextCommandItem ToMenuItem(ICommand addCommand, AddNewViewModel addItem)
    {
        var icon = addItem.IconName;
        // Recursion makes sub-items that have their own visible sub-items into nested submenus, to
        // any depth.
        var children = addItem.SubItems?
            .Where(i => i.IsVisible)
            .Select(i => ToMenuItem(addCommand, i))
            .ToList();
        if (children is { Count: > 0 })
        {
            return TreeContextCommandItem.SubMenu(addItem.Header, children, icon);
        }

        return TreeContextCommandItem.Action(
            addItem.Header,
            addCommand,
            addItem,
            icon);
    }
}
