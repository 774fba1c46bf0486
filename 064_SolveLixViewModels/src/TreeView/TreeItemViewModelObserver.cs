/*
 * Relays property changes from the tree items in a watched collection to one PropertyChanged
 * delegate. Handlers are attached to each item and to its Properties object as items enter the
 * collection, and are detached as they leave. The sender passed on is therefore either the item or
 * its Properties. Only later collection changes are seen, so items already present when the
 * observer is created are not hooked.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.ViewModels.TreeView
{
    public sealed class TreeItemViewModelObserver
    {
        /// <summary>
        /// Starts as an empty lambda, so relaying with no subscribers does nothing.
        /// </summary>
        public PropertyChangedEventHandler PropertyChanged = (sender, args) => { };

        public TreeItemViewModelObserver(TreeViewModelAdvObservableCollection collection)
        {
            collection.CollectionChanged += OnCollectionChanged;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(sender, args);
        }

        /// <summary>
        /// Old items are unhooked before new ones are hooked, so replacing an item with itself
        /// leaves it with one subscription. A Reset event carries no item lists, so nothing is
        /// unhooked by it.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            void ForEach(IList items, System.Action<ITreeItemViewModel> action)
            {
                if (items == null)
                    return;
                // OfType skips entries that are not ITreeItemViewModel, nulls included.
                foreach (var vm in items.OfType<ITreeItemViewModel>())
                    action(vm);
            }

            ForEach(e.OldItems, model =>
            {
                model.PropertyChanged -= OnItemPropertyChanged;
                model.Properties.PropertyChanged -= OnItemPropertyChanged;
            });

            ForEach(e.NewItems, model =>
            {
                model.PropertyChanged += OnItemPropertyChanged;
                model.Properties.PropertyChanged += OnItemPropertyChanged;
            });
        }
    }
}
