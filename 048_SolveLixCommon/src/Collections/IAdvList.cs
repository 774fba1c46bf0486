using System.Collections;
using System.Collections.Generic;

namespace SolveLix.Common.Collections
{
    /// <summary>
    /// A list that can move a block of items in one step, seen without its item type.
    /// </summary>
    public interface IAdvList : IList
    {
        /// <summary>
        /// Moves count items starting at oldStartingIndex so that they start at newStartingIndex.
        /// </summary>
        void MoveItems(int count, int oldStartingIndex, int newStartingIndex);
    }

    /// <summary>
    /// Typed view of <see cref="IAdvList"/>; the members both base lists declare are restated so
    /// calls through this interface are not ambiguous.
    /// </summary>
    public interface IAdvList<T> : IList<T>, IReadOnlyList<T>, IAdvList
    {
        new T this[int index] { get; set; }
        new int Count { get; }
        new bool IsReadOnly { get; }
        new void Clear();
        new void RemoveAt(int index);
    }
}
