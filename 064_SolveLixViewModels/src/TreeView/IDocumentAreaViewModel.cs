using System;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Adds a selection event and explicit raising to IDataSelectionViewModel; RaiseSelectedItem
    /// defaults to list-style selection.
    /// </summary>
    public interface IDocumentAreaViewModel : IDataSelectionViewModel
    { 
        event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        /// <summary>
        /// Selects the area as the next selected item.
        /// </summary>
        /// <param name="selectAsListItem">Indicates that as the item selected will be a list selection item.</param>
        void RaiseSelectedItem(bool selectAsListItem = true);
    }
}
