using System;
using System.Collections;
using System.Collections.Generic;

namespace SolveLix.Common.Collections
{
    /// <summary>
    /// Wraps a backing list (the same instance, not a copy) and lets its owner veto or take over
    /// adds, inserts and removes, and follow moves.
    /// </summary>
    [Serializable]
    public class AdvList<T> : IAdvList<T>
    {
        private readonly IList<T> _list;
        private readonly Func<T, bool> _addPreview;
        private readonly Func<T, bool> _removePreview;
        private readonly Action<T, IList<T>> _add;
        private readonly Action<int, T, IList<T>> _insert;
        private readonly Action<T, IList<T>> _remove;
        private readonly Action<int, int, int, IList<T>> _move;

        /// <param name="list">Backing list; changes go straight into it.</param>
        /// <param name="addPreview">Returns false to refuse an item before it is added or inserted.</param>
        /// <param name="removePreview">Returns false to refuse removing an item.</param>
        /// <param name="add">Adds the item in place of list.Add.</param>
        /// <param name="insert">Inserts the item in place of list.Insert.</param>
        /// <param name="remove">Removes the item in place of list.Remove.</param>
        /// <param name="move">Told (count, old start, new start, list) after items were moved.</param>
        public AdvList(IList<T> list,
                       Func<T, bool> addPreview = null,
                       Func<T, bool> removePreview = null,
                       Action<T, IList<T>> add = null,
                       Action<int, T, IList<T>> insert = null,
                       Action<T, IList<T>> remove = null,
                       Action<int, int, int, IList<T>> move = null)
        {
            _list = list ?? throw new ArgumentNullException(nameof(list));
            _addPreview = addPreview;
            _removePreview = removePreview;
            _add = add;
            _insert = insert;
            _remove = remove;
            _move = move;
        }

        public T this[int index]
        {
            get => _list[index];
            set => _list[index] = value;
        }

        public int Count => _list.Count;

        public bool IsReadOnly => _list.IsReadOnly;

        /// <summary>
        /// False when the add preview refuses the item.
        /// </summary>
        public bool Add(T item)
        {
            if (_addPreview != null && !_addPreview(item)) return false;
            if (_add != null) _add(item, _list);
            else _list.Add(item);
            return true;
        }

        void ICollection<T>.Add(T item) => Add(item);

        /// <summary>
        /// Adds every item in turn; each one passes the add preview on its own.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items) Add(item);
        }

        public void Insert(int index, T item)
        {
            if (_addPreview != null && !_addPreview(item)) return;
            if (_insert != null) _insert(index, item, _list);
            else _list.Insert(index, item);
        }

        public bool Remove(T item)
        {
            if (!_list.Contains(item)) return false;
            if (_removePreview != null && !_removePreview(item)) return false;
            if (_remove != null) _remove(item, _list);
            else _list.Remove(item);
            return true;
        }

        public void RemoveAt(int index) => Remove(_list[index]);

        /// <summary>
        /// Removes the items one by one, so the remove preview can keep some of them.
        /// </summary>
        public void Clear()
        {
            for (var i = _list.Count - 1; i >= 0; i--) RemoveAt(i);
        }

        public bool Contains(T item) => _list.Contains(item);

        public int IndexOf(T item) => _list.IndexOf(item);

        public void CopyTo(T[] array, int arrayIndex) => _list.CopyTo(array, arrayIndex);

        public void MoveItems(int count, int oldStartingIndex, int newStartingIndex)
        {
            if (count <= 0 || oldStartingIndex == newStartingIndex) return;
            var moved = new List<T>(count);
            for (var i = 0; i < count; i++) moved.Add(_list[oldStartingIndex + i]);
            for (var i = 0; i < count; i++) _list.RemoveAt(oldStartingIndex);
            for (var i = 0; i < count; i++) _list.Insert(newStartingIndex + i, moved[i]);
            _move?.Invoke(count, oldStartingIndex, newStartingIndex, _list);
        }

        public IEnumerator<T> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #region IList

        object IList.this[int index]
        {
            get => this[index];
            set => this[index] = (T)value;
        }

        bool IList.IsFixedSize => false;

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _list;

        int IList.Add(object value)
        {
            Add((T)value);
            return IndexOf((T)value);
        }

        bool IList.Contains(object value) => value is T item && Contains(item);

        int IList.IndexOf(object value) => value is T item ? IndexOf(item) : -1;

        void IList.Insert(int index, object value) => Insert(index, (T)value);

        void IList.Remove(object value)
        {
            if (value is T item) Remove(item);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            foreach (var item in _list) array.SetValue(item, index++);
        }

        #endregion
    }
}
