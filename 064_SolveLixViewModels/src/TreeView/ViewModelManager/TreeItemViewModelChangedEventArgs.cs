/*
 * Carries one change from a manager item to the manager: child view models for child actions,
 * dependency records for reference actions, and neither for property changes.
 */
using System;

namespace SolveLix.ViewModels.TreeView.ViewModelManager;

internal sealed class TreeItemViewModelChangedEventArgs : EventArgs
{
    public TreeItemViewModelChangedEventArgs(TreeItemViewModelChangeAction action, ITreeItemViewModel[]? items = null,
        TreeItemDepend[]? depends = null)
    {
        Action = action;
        Items = items;
        Depends = depends;
    }

    public TreeItemViewModelChangeAction Action { get; private set; }

    public ITreeItemViewModel[]? Items { get; private set; }

    public TreeItemDepend[]? Depends { get; private set; }
}
