/*
 * Lets an AdvObservableCollection act as an IEditableCollectionView that supports only adding and
 * removing items. AddNew builds an item with the parameterless constructor and inserts it at once.
 * That item stays tracked as pending until CommitNew keeps it or CancelNew removes it. The edit
 * methods do nothing, and the edit properties always report that no edit is in progress.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SolveLix.Common.Collections
{
    public class AdvObservableCollectionEditView<T> : AdvObservableCollection<T>, IEditableCollectionView where T : class, new()
    {
        /// <summary>
        /// The pending item from AddNew; it is non-null exactly while IsAddingNew is true.
        /// </summary>
        private T _currentAddItem;

        public AdvObservableCollectionEditView() : base()
        {
        }
        public AdvObservableCollectionEditView(List<T> list) : base(list)
        {
        }
        public AdvObservableCollectionEditView(IEnumerable<T> collection) : base(collection)
        {
        }

        public object AddNew()
        {
            // Calling AddNew twice before a commit or cancel replaces the tracked item, and the
            // earlier item stays in the collection.
            _currentAddItem = new T();
            Add(_currentAddItem);
            return _currentAddItem;
        }

        public void CommitNew()
        {
            // AddNew already added this item, so it is only added here if it is no longer present.
            if (_currentAddItem != null && !Contains(_currentAddItem))
                Add(_currentAddItem);
            _currentAddItem = default;
        }

        public void CancelNew()
        {
            // Removes the instance added by AddNew and clears the pending item.
            if (_currentAddItem != null)
                base.Remove(_currentAddItem);
            _currentAddItem = default;
        }

        public void Remove(object item)
        {
            // An item that is not a T throws InvalidCastException here.
            base.Remove((T)item);
        }

        public void EditItem(object item)
        {
            // Not used
        }

        public void CommitEdit()
        {
            // Not used
        }

        public void CancelEdit()
        {
            // Not used
        }

        public NewItemPlaceholderPosition NewItemPlaceholderPosition { get; set; }
        public bool CanAddNew => true;
        public bool IsAddingNew => _currentAddItem != null;
        public object CurrentAddItem => _currentAddItem;

        /// <summary>
        /// Removal is offered only while the collection has items.
        /// </summary>
        public bool CanRemove => Count > 0;

        public bool CanCancelEdit => false;

        public bool IsEditingItem => false;

        public object CurrentEditItem => null;
    }
}
