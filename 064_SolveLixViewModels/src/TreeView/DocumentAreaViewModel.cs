using System;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Document area that only keeps the selected item and reports it.
    /// </summary>
    public class DocumentAreaViewModel : NotifyObject, IDocumentAreaViewModel
    {
        private ITreeItemViewModel _selectedItem;

        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        public ITreeItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                Init(value);
                RaiseSelectedItem();
            }
        }

        /// <summary>
        /// Sets the selection without reporting it.
        /// </summary>
        public virtual void Init(ITreeItemViewModel selectedItem)
        {
            _selectedItem = selectedItem;
            OnPropertyChanged(nameof(SelectedItem));
        }

        public void RaiseSelectedItem(bool selectAsListItem = true)
        {
            SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(SelectedItem, selectAsListItem));
        }
    }
}
