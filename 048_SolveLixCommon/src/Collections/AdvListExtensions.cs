/*
 * Gives any list the IAdvList interface, and lets an IAdvList of a derived item type be seen as an
 * IAdvList of a base type. ToAdvList reuses or wraps the list. Decorate wraps it in
 * DecoratedAdvList, which hands each call to the source list, upcasting items it reads and
 * downcasting items it writes, so the source's own previews and callbacks still run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Common.Collections
{
    public static class AdvListExtensions
    {
        /// <summary>
        /// Returns the list itself when it already is an <see cref="IAdvList{T}"/>; otherwise wraps
        /// it, so changes made through the result reach the list.
        /// </summary>
        public static IAdvList<T> ToAdvList<T>(this IList<T> list)
        {
            // An AdvList passed in comes back as the same instance, so its previews and callbacks
            // stay in force.
            return list as IAdvList<T> ?? new AdvList<T>(list);
        }

        /// <summary>
        /// Shows a list under a base type of its items. Items added through the view must be of
        /// the source type, or the cast throws.
        /// </summary>
        public static IAdvList<TTarget> Decorate<TSource, TTarget>(this IAdvList<TSource> list) where TSource : TTarget
        {
            return new DecoratedAdvList<TSource, TTarget>(list);
        }

        private sealed class DecoratedAdvList<TSource, TTarget> : IAdvList<TTarget> where TSource : TTarget
        {
            private readonly IAdvList<TSource> _list;

            public DecoratedAdvList(IAdvList<TSource> list)
            {
                _list = list ?? throw new ArgumentNullException(nameof(list));
            }

            public TTarget this[int index]
            {
                get => _list[index];
                // A value that is a TTarget but not a TSource throws InvalidCastException here.
                set => _list[index] = (TSource)value;
            }

            public int Count => _list.Count;
            public bool IsReadOnly => _list.IsReadOnly;
            /// <summary>
            /// The source's void Add is used, so if the source refuses the item, as an AdvList's
            /// add preview can, the refusal is not reported.
            /// </summary>
            public void Add(TTarget item) => _list.Add((TSource)item);
            public void Insert(int index, TTarget item) => _list.Insert(index, (TSource)item);
            /// <summary>
            /// An item of another TTarget subtype cannot be in the source, so false is returned
            /// without calling it.
            /// </summary>
            public bool Remove(TTarget item) => item is TSource source && _list.Remove(source);
            public void RemoveAt(int index) => _list.RemoveAt(index);
            public void Clear() => _list.Clear();
            public bool Contains(TTarget item) => item is TSource source && _list.Contains(source);
            public int IndexOf(TTarget item) => item is TSource source ? _list.IndexOf(source) : -1;
            public void MoveItems(int count, int oldStartingIndex, int newStartingIndex) => _list.MoveItems(count, oldStartingIndex, newStartingIndex);

            public void CopyTo(TTarget[] array, int arrayIndex)
            {
                foreach (var item in _list) array[arrayIndex++] = item;
            }

            /// <summary>
            /// Cast upcasts each item lazily as the enumeration reaches it; this always succeeds
            /// because TSource derives from TTarget.
            /// </summary>
            public IEnumerator<TTarget> GetEnumerator() => _list.Cast<TTarget>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            object IList.this[int index]
            {
                get => this[index];
                set => this[index] = (TTarget)value;
            }

            bool IList.IsFixedSize => false;
            bool ICollection.IsSynchronized => false;
            /// <summary>
            /// Locking on the view or on the source locks the same object.
            /// </summary>
            object ICollection.SyncRoot => _list;

            int IList.Add(object value)
            {
                Add((TTarget)value);
                return Count - 1;
            }

            bool IList.Contains(object value) => value is TSource source && _list.Contains(source);
            int IList.IndexOf(object value) => value is TSource source ? _list.IndexOf(source) : -1;
            void IList.Insert(int index, object value) => Insert(index, (TTarget)value);
            /// <summary>
            /// The untyped value goes to the source's own IList.Remove, which does its own type
            /// check.
            /// </summary>
            void IList.Remove(object value) => _list.Remove(value);
            void ICollection.CopyTo(Array array, int index) => _list.CopyTo(array, index);
        }
    }
}
