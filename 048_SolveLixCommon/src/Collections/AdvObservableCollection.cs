using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SolveLix.Common.Collections
{
    /// <summary>
    /// Observable list as seen by views; Count and the indexer are restated so calls through this
    /// interface are not ambiguous.
    /// </summary>
    public interface IAdvObservableCollection<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        new T this[int index] { get; set; }
        new int Count { get; }
        void Move(int oldIndex, int newIndex);
    }

    [System.Serializable]
    public class AdvObservableCollection<T> : ObservableCollection<T>, IAdvObservableCollection<T>
    {
        public AdvObservableCollection()
        {
        }

        public AdvObservableCollection(List<T> list) : base(list)
        {
        }

        public AdvObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the items one by one, raising one Add notification each.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items) Add(item);
        }
    }

    /// <summary>
    /// <see cref="AdvObservableCollection{T}"/> that can tell whether an index is inside it.
    /// </summary>
    [System.Serializable]
    public class AdvancedObservableCollection<T> : AdvObservableCollection<T>
    {
        protected bool HasIndex(int index) => index >= 0 && index < Count;
    }
}
