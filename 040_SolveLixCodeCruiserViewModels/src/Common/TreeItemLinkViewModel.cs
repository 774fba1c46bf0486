/*
 * A navigable link to a tree item. ItemName caches the item's full name on first read, while
 * ItemNameParts builds the name parts again on each read and passes them the go-to command.
 */
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public class TreeItemLinkViewModel
{
    public TreeItemLinkViewModel(ITreeItemViewModel model, ICustomCommand goToCommand)
    {
        GoToCommand = goToCommand;
        Item = model;
    }


    public ITreeItemViewModel Item { get; private set; }

    private string? _itemName;
    public string ItemName => _itemName ??= Item.GetFullName(true);

    public IEnumerable<TreeItemViewModelNamePart> ItemNameParts => Item.GetFullNameParts(GoToCommand, true);
    public ICustomCommand GoToCommand { get; private set; }
}
