using System.Collections.Generic;

namespace SolveLix.ViewModels.TreeView.AddChildren
{
    /// <summary>
    /// One entry of the "add new" menu. An entry may carry sub-entries; a leaf creates the child.
    /// </summary>
    public abstract class AddNewViewModel : NotifyObject
    {
        private readonly List<AddNewViewModel> _subItems = new List<AddNewViewModel>();
        private bool _isVisible = true;

        protected AddNewViewModel(string header, string iconName = null)
        {
            Header = header;
            IconName = iconName;
        }

        public string Header { get; }

        public string IconName { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public IReadOnlyList<AddNewViewModel> SubItems => _subItems;

        public void AddSubItems(IEnumerable<AddNewViewModel> subItems)
        {
            _subItems.AddRange(subItems);
            OnPropertyChanged(nameof(SubItems));
        }

        public virtual bool CanExecute(ITreeItemViewModel parent)
        {
            return parent != null;
        }

        /// <summary>
        /// Adds the new child under parent and returns its view model, or null when nothing was
        /// added.
        /// </summary>
        public abstract ITreeItemViewModel CreateNewChild(ITreeItemViewModel parent);
    }
}
