/*
 * Keeps tree items in comparer order as they are added. Add scans for the first item that sorts
 * after the new one and inserts there. With any comparer other than the default order comparer,
 * the collection also watches each item's Properties and moves an item once a change breaks the
 * order. Removing and clearing detach that watch, so the subscription lasts only while the item is
 * contained. Both comparers share one folder ranking: folders first, system folders before other
 * folders, then FolderOrderIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.ViewModels.TreeView
{
    public sealed class TreeViewModelAdvObservableCollection : AdvObservableCollection<ITreeItemViewModel>
    {
        private readonly IComparer<ITreeItemViewModel> _comparer;
        private readonly bool _changePlaceOnPropertyChanged;

        public TreeViewModelAdvObservableCollection(IComparer<ITreeItemViewModel> comparer = null)
        {
            // A null comparer selects the order comparer, and re-placement on property change is
            // then switched off.
            _comparer = comparer ?? TreeViewModelByOrderComparer.Instance;
            _changePlaceOnPropertyChanged = !(_comparer is TreeViewModelByOrderComparer);
        }

        private int CompareItem(ITreeItemViewModel one, ITreeItemViewModel other) =>
            _comparer.Compare(one, other);

        /// <summary>
        /// Null items are ignored. The new item goes before the first existing item that sorts
        /// after it, so it lands after any equal items. Example: existing ranks [1,2,2,3] and a new
        /// item of rank 2 compare &gt;= 0 at indices 0 to 2 and &lt; 0 at index 3, so it is
        /// inserted at index 3.
        /// </summary>
        public void Add(ITreeItemViewModel item)
        {
            if (item == null)
                return;
            var index = this.Count;
            for (var i = 0; i < Count; ++i)
            {
                var check = this[i];
                if (CompareItem(item, check) >= 0) continue;

                index = i;
                break;
            }

            InsertItem(index, item);

            if (_changePlaceOnPropertyChanged)
                item.Properties.PropertyChanged += item_PropertyChanged;
        }

        /// <summary>
        /// The sender is the Properties object, whose ViewModel identifies the item. The item stays
        /// if prev &lt;= vm &lt;= next. Otherwise Remove then Add re-sorts it; Remove runs
        /// RemoveItem, which drops this handler, and Add attaches it again.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is Properties.IViewModelProperties properties))
                return;

            var vm = properties.ViewModel;
            var index = IndexOf(vm);
            var prev = index - 1;
            var next = index + 1;
            // Example: names [A, C, E] with C renamed to F. A <= F passes, but E < F fails, so the
            // item is removed and re-added, giving [A, E, F].
            if (prev < 0 || CompareItem(vm, this[prev]) >= 0)
            {
                if (next >= Count || CompareItem(vm, this[next]) <= 0)
                    return;
            }

            Remove(vm);
            Add(vm);

        }

        protected override void RemoveItem(int index)
        {
            // The item is read before the base removal, because afterwards this index holds the
            // next item.
            var item = this[index];
            base.RemoveItem(index);
            if (_changePlaceOnPropertyChanged && item != null)
                item.Properties.PropertyChanged -= item_PropertyChanged;
        }

        protected override void ClearItems()
        {
            // Handlers are detached before the base clear, while the items can still be
            // enumerated.
            if (_changePlaceOnPropertyChanged)
                foreach (var item in this)
                    if (item != null)
                        item.Properties.PropertyChanged -= item_PropertyChanged;
            base.ClearItems();
        }
    }

    /// <summary>
    /// Sorts null first, then by the folder ranking, then by Properties.Name, ordinal and ignoring
    /// case.
    /// </summary>
    internal sealed class TreeViewModelByNameComparer : Comparer<ITreeItemViewModel>
    {
        public new static readonly Comparer<ITreeItemViewModel> Instance = new TreeViewModelByNameComparer();

        /// <summary>
        /// A negative result means x comes first. Two non-folders tie at 0, leaving their order to
        /// the caller. Items reporting IsFolder are cast to FolderViewModel. Example: a system
        /// folder against a non-system folder gives -1 whatever their indices; two non-system
        /// folders with indices 2 and 5 give a negative result.
        /// </summary>
        internal static int CompareAsFolders(ITreeItemViewModel x, ITreeItemViewModel y)
        {
            if (x.IsFolder && !y.IsFolder)
                return -1;
            
            if (!x.IsFolder && y.IsFolder)
                return +1;

            if (!x.IsFolder)
                return 0;

            var xFolder = (FolderViewModel) x;
            var yFolder = (FolderViewModel) y;

            if (xFolder.IsSystem && !yFolder.IsSystem)
                return -1;

            if (!xFolder.IsSystem && yFolder.IsSystem)
                return +1;

            if (xFolder.FolderOrderIndex == yFolder.FolderOrderIndex)
                return 0;

            return xFolder.FolderOrderIndex.CompareTo(yFolder.FolderOrderIndex);
        }

        private TreeViewModelByNameComparer()
        {
        }

        public override int Compare(ITreeItemViewModel x, ITreeItemViewModel y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (ReferenceEquals(null, y)) return 1;
            if (ReferenceEquals(null, x)) return -1;

            var result = CompareAsFolders(x, y);
            if (result != 0) return result;

            return string.Compare(x.Properties.Name, y.Properties.Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal sealed class TreeViewModelByOrderComparer : Comparer<ITreeItemViewModel>
    {
        public new static readonly Comparer<ITreeItemViewModel> Instance = new TreeViewModelByOrderComparer();

        private TreeViewModelByOrderComparer()
        {
        }

        public override int Compare(ITreeItemViewModel x, ITreeItemViewModel y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (ReferenceEquals(null, y)) return 1;
            if (ReferenceEquals(null, x)) return -1;

            var result = TreeViewModelByNameComparer.CompareAsFolders(x, y);

            // A tie maps to 1, so Add puts a new item after every existing item of equal rank,
            // keeping arrival order within a rank.
            return result == 0 ? 1 : result;
        }
    }
}
