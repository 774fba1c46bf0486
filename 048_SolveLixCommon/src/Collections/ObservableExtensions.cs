using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace SolveLix.Common.Collections
{
    public static class ObservableExtensions
    {
        /// <summary>
        /// Builds an observable view of a list: each item passing filter is shown converted. When
        /// the source raises change notifications the view is rebuilt from it; adds, removes and
        /// moves made on the view are written back to the source through convertBack.
        /// </summary>
        public static AdvObservableCollection<TTarget> ToObservable<TSource, TTarget>(this IList<TSource> source,
            Func<TSource, TTarget> convert, Func<TTarget, TSource> convertBack, Func<TSource, bool> filter = null)
        {
            return new LinkedObservableCollection<TSource, TTarget>(source, convert, convertBack, filter);
        }

        private sealed class LinkedObservableCollection<TSource, TTarget> : AdvObservableCollection<TTarget>
        {
            private readonly IList<TSource> _source;
            private readonly Func<TSource, TTarget> _convert;
            private readonly Func<TTarget, TSource> _convertBack;
            private readonly Func<TSource, bool> _filter;
            private bool _syncing;

            public LinkedObservableCollection(IList<TSource> source, Func<TSource, TTarget> convert,
                Func<TTarget, TSource> convertBack, Func<TSource, bool> filter)
            {
                _source = source ?? throw new ArgumentNullException(nameof(source));
                _convert = convert;
                _convertBack = convertBack;
                _filter = filter;
                Refill();
                if (source is INotifyCollectionChanged notify)
                    notify.CollectionChanged += (_, _) => Refill();
            }

            private void Refill()
            {
                if (_syncing) return;
                _syncing = true;
                try
                {
                    Clear();
                    foreach (var item in _source)
                        if (_filter == null || _filter(item))
                            Add(_convert(item));
                }
                finally
                {
                    _syncing = false;
                }
            }

            protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
            {
                if (!_syncing)
                {
                    _syncing = true;
                    try
                    {
                        WriteBack(e);
                    }
                    finally
                    {
                        _syncing = false;
                    }
                }
                base.OnCollectionChanged(e);
            }

            private void WriteBack(NotifyCollectionChangedEventArgs e)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        for (var i = 0; i < e.NewItems.Count; i++)
                        {
                            var item = _convertBack((TTarget)e.NewItems[i]);
                            // Positions match only in an unfiltered view; a filtered one appends.
                            if (_filter == null && e.NewStartingIndex + i <= _source.Count)
                                _source.Insert(e.NewStartingIndex + i, item);
                            else
                                _source.Add(item);
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (TTarget item in e.OldItems)
                            _source.Remove(_convertBack(item));
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        for (var i = 0; i < e.OldItems.Count; i++)
                        {
                            var index = _source.IndexOf(_convertBack((TTarget)e.OldItems[i]));
                            var item = _convertBack((TTarget)e.NewItems[i]);
                            if (index >= 0) _source[index] = item;
                            else _source.Add(item);
                        }
                        break;
                    case NotifyCollectionChangedAction.Move:
                    {
                        // The item takes the source place of the one it passed in the view (a
                        // filtered view's indexes are not the source's); an observable source is
                        // told of a move, as a tree item's children must be to move their models.
                        var from = _source.IndexOf(_convertBack((TTarget)e.NewItems[0]));
                        var to = _source.IndexOf(_convertBack(this[e.NewStartingIndex + (e.NewStartingIndex < e.OldStartingIndex ? 1 : -1)]));
                        if (_source is ObservableCollection<TSource> observable)
                        {
                            observable.Move(from, to);
                        }
                        else
                        {
                            var item = _source[from];
                            _source.RemoveAt(from);
                            _source.Insert(to, item);
                        }
                        break;
                    }
                    case NotifyCollectionChangedAction.Reset:
                        // Clear on the view drops the shown items from the source.
                        for (var i = _source.Count - 1; i >= 0; i--)
                            if (_filter == null || _filter(_source[i]))
                                _source.RemoveAt(i);
                        break;
                }
            }
        }
    }
}
