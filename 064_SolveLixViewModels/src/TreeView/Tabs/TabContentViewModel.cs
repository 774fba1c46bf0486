using System;

namespace SolveLix.ViewModels.TreeView.Tabs
{
    /// <summary>
    /// One tab of a document: a caption and the content showing the tab's items.
    /// </summary>
    public sealed class TabContentViewModel<T> : NotifyObject, ITabContentViewModel
        where T : IDataSelectionViewModel
    {
        private readonly Func<ITreeItemViewModel, bool> _canSelect;
        private bool _isVisible = true;

        public TabContentViewModel(string caption, T content, Func<ITreeItemViewModel, bool> canSelect)
        {
            Caption = caption;
            Content = content;
            _canSelect = canSelect;
        }

        public string Caption { get; }

        public T Content { get; }

        IDataSelectionViewModel ITabContentViewModel.Content => Content;

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Accepts the item when the tab shows items of its kind, and selects it in the content.
        /// </summary>
        public bool ApplySelectedItemFromArea(ITreeItemViewModel item)
        {
            if (!IsVisible || !_canSelect(item))
            {
                return false;
            }

            Content.Init(item);
            return true;
        }
    }
}
