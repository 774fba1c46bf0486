/*
 * Root contract of the document map tree. It exposes commands to add, remove, copy, cut, paste and
 * move items up or down, the current selection, add and remove availability, the add-new entries
 * and the context menu items, with RefreshContextMenu sitting beside that read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Context;

namespace SolveLix.ViewModels.TreeView
{
    public interface IDocumentMapViewModel : IRootViewModel
    {
        ICustomCommand AddChildCommand { get; }

        ICustomCommand RemoveChildCommand { get; }

        ICustomCommand CopyItemCommand { get; }

        ICustomCommand CutItemCommand { get; }

        ICustomCommand PasteItemCommand { get; }

        ICustomCommand MoveUpCommand { get; }

        ICustomCommand MoveDownCommand { get; }
        
        /// <summary>
        /// Settable here, so the map itself can change which item is selected.
        /// </summary>
        ITreeItemViewModel SelectedItem { get;  set; }

        /// <summary>
        /// An ObservableCollection, so bindings are notified of every addition and removal.
        /// </summary>
        ObservableCollection<ITreeItemViewModel> SelectedItems { get; }

        bool CanAddItem { get; }

        bool CanRemoveItem { get; }

        IEnumerable<AddNewViewModel> AddNewItems { get; }

        IReadOnlyList<TreeContextCommandItem> ContextMenuItems { get; }

        void RefreshContextMenu();
    }
}
