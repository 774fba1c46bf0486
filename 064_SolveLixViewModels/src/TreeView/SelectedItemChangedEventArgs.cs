/*
 * Event data that pairs the tree item whose selection changed with the SelectAsListItem flag given
 * by the raiser; both are fixed at construction.
 */
using System;

namespace SolveLix.ViewModels.TreeView
{
    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(ITreeItemViewModel item, bool selectAsListItem)
        {
            Item = item;
            SelectAsListItem = selectAsListItem;
        }

        public ITreeItemViewModel Item { get; private set; }
        public bool SelectAsListItem { get; private set; }
    }
}
