/*
 * Keeps a document area and its tabs on the same item in both directions. Once InitTabs has run, a
 * change of the area's selection picks and fills the first tab that accepts the item. Picking a
 * tab, or a selection change inside the open tab's content, is written back to the area through
 * Forward, and the shared _syncing flag keeps each direction from feeding the other.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SolveLix.ViewModels.TreeView.Tabs
{
    /// <summary>
    /// Tabs of a document area. The item selected in the area opens the first visible tab that
    /// accepts it; an item selected in the open tab becomes the area's selection.
    /// </summary>
    public sealed class TabsContentViewModel : NotifyObject
    {
        private readonly IDocumentAreaViewModel _area;
        private ITabContentViewModel _selectedTab;
        /// <summary>
        /// Set while either direction applies a change; Forward's area.Init raises the area's
        /// PropertyChanged, and this flag makes the ApplyAreaSelection it triggers return at once.
        /// </summary>
        private bool _syncing;

        public TabsContentViewModel(IDocumentAreaViewModel area, ITreeItemViewModel owner)
        {
            _area = area;
            Owner = owner;
        }

        public ITreeItemViewModel Owner { get; }

        public ObservableCollection<ITabContentViewModel> Tabs { get; } = new ObservableCollection<ITabContentViewModel>();

        public ITabContentViewModel SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (ReferenceEquals(_selectedTab, value))
                {
                    return;
                }

                _selectedTab = value;
                OnPropertyChanged(nameof(SelectedTab));
                if (value != null)
                {
                    // A tab with nothing selected hands Owner to the area instead.
                    Forward(value.Content?.SelectedItem ?? Owner, false);
                }
            }
        }

        /// <summary>
        /// Adds a tab that accepts items of the given view model types.
        /// </summary>
        public TabContentViewModel<T> AddTab<T>(string caption, T content, params Type[] itemTypes)
            where T : IDataSelectionViewModel
        {
            // A null item is never accepted; being an instance of any one listed type is enough,
            // so a base type also matches its subclasses.
            return AddTab(caption, content, item => item != null && itemTypes.Any(type => type.IsInstanceOfType(item)));
        }

        public TabContentViewModel<T> AddTab<T>(string caption, T content, Func<ITreeItemViewModel, bool> canSelect)
            where T : IDataSelectionViewModel
        {
            var tab = new TabContentViewModel<T>(caption, content, canSelect);
            Tabs.Add(tab);
            if (content is IDocumentAreaViewModel source)
            {
                source.SelectedItemChanged += (sender, e) =>
                {
                    // Selection changes in the content of a tab that is not open do not reach the
                    // area.
                    if (ReferenceEquals(SelectedTab, tab))
                    {
                        Forward(e.Item, e.SelectAsListItem);
                    }
                };
            }

            return tab;
        }

        /// <summary>
        /// Call once all tabs are added: follows the area's selection from now on and opens the
        /// tab for the current one, or the first visible tab.
        /// </summary>
        public void InitTabs()
        {
            _area.PropertyChanged += (sender, e) =>
            {
                // An empty property name means all properties changed, so it is handled like a
                // SelectedItem change.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IDocumentAreaViewModel.SelectedItem))
                {
                    ApplyAreaSelection();
                }
            };
            ApplyAreaSelection();
            // When no tab took the area's item, the first visible tab is opened through the
            // setter, which forwards that tab's selection, or Owner, to the area.
            SelectedTab ??= Tabs.FirstOrDefault(tab => tab.IsVisible);
        }

        private void ApplyAreaSelection()
        {
            if (_syncing)
            {
                return;
            }

            _syncing = true;
            try
            {
                var item = _area.SelectedItem;
                // FirstOrDefault stops at the first tab that returns true, so only that tab's
                // content is initialized and later tabs are not asked.
                var tab = Tabs.FirstOrDefault(t => t.ApplySelectedItemFromArea(item));
                if (tab != null)
                {
                    // Set on the field rather than through SelectedTab so the choice is not
                    // forwarded back to the area.
                    _selectedTab = tab;
                    OnPropertyChanged(nameof(SelectedTab));
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void Forward(ITreeItemViewModel item, bool selectAsListItem)
        {
            if (_syncing)
            {
                return;
            }

            _syncing = true;
            try
            {
                _area.Init(item);
                _area.RaiseSelectedItem(selectAsListItem);
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}
