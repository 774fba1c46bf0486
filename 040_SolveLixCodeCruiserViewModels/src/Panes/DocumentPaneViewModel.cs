using System;
using System.Windows.Input;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Panes
{
    /// <summary>
    /// One document tab of the center area: the editor host and the item selected in it.
    /// </summary>
    public sealed class DocumentPaneViewModel : NotifyObject
    {
        private IDocumentAreaHolderTreeItemViewModel _documentItem;
        private IDocumentAreaViewModel _area;
        private ITreeItemViewModel _selectedItem;
        private bool _isPreview;

        public DocumentPaneViewModel(ICommandFactory commandFactory)
        {
            // A preview tab is replaced by the next tree click; pinning keeps it open.
            PinCommand = commandFactory.CreateCommand("Pin", () => IsPreview = false, () => IsPreview);
        }

        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        public ICommand PinCommand { get; }

        public bool IsPreview
        {
            get => _isPreview;
            set
            {
                if (_isPreview == value)
                    return;
                _isPreview = value;
                OnPropertyChanged();
            }
        }

        public IDocumentAreaHolderTreeItemViewModel DocumentItem => _documentItem;

        public ITreeItemViewModel SelectedItem
        {
            get => _selectedItem;
            set => SetSelectedItem(value, true);
        }

        public void SetDocumentItem(IDocumentAreaHolderTreeItemViewModel documentItem, ITreeItemViewModel selectedItem)
        {
            if (_area != null)
                _area.SelectedItemChanged -= Area_SelectedItemChanged;
            _documentItem = documentItem;
            // The area opens on the item chosen in the tree; a row chosen in it becomes the pane's selection.
            _area = documentItem?.Area;
            if (_area != null)
            {
                _area.Init(selectedItem);
                _area.SelectedItemChanged += Area_SelectedItemChanged;
            }
            OnPropertyChanged(nameof(DocumentItem));
            SetSelectedItem(selectedItem, false);
        }

        /// <summary>
        /// Makes the view bind the document again (the same instance may hold a rebuilt area).
        /// </summary>
        public void ForceRefreshDocumentBinding()
        {
            OnPropertyChanged(nameof(DocumentItem));
        }

        private void Area_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // No row chosen leaves the document itself selected.
            SetSelectedItem(e.Item ?? _documentItem, e.SelectAsListItem);
        }

        private void SetSelectedItem(ITreeItemViewModel item, bool selectAsListItem)
        {
            if (ReferenceEquals(_selectedItem, item))
                return;
            _selectedItem = item;
            OnPropertyChanged(nameof(SelectedItem));
            SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs(item, selectAsListItem));
        }
    }
}
