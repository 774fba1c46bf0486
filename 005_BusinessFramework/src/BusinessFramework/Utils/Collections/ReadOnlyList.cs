/*
 * Wraps an existing IList<T> in a read-only view that also fulfils the undoable, trackable list
 * contract, so code that expects edit tracking can accept a fixed list. Reads and enumeration come
 * from the base ReadOnlyCollection. Every mutating, edit-session or mark call throws a plain
 * Exception carrying the list's string form. The query members report a list that is never edited,
 * never dirty and has no pending changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BusinessFramework.Contracts.Interfaces;

namespace BusinessFramework.Utils.Collections
{
    [Serializable]
    public class ReadOnlyList<T> : ReadOnlyCollection<T>, IUndoableList<T>
    {
        /// <summary>
        /// ReadOnlyCollection wraps the given list rather than copying it, so later changes made
        /// through the caller's own reference show through this view.
        /// </summary>
        public ReadOnlyList(IList<T> collection) : base(collection)
        { }

        public void RemoveAt(int index)
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public bool Remove(T obj)
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public void Add(T obj)
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public void Clear()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        #region IUndoableList Members

        /// <summary>
        /// Stays 0 because BeginEdit never succeeds, so no edit level can ever be opened.
        /// </summary>
        public int GetEditLevel()
        {
            return 0;
        }

        /// <summary>
        /// A new empty array is returned on each call, so callers collecting pending deletions or
        /// additions always find none.
        /// </summary>
        public IList<T> GetDeletedItems()
        {
            return new T[0];
        }

        public IList<T> GetAddedItems()
        {
            return new T[0];
        }

        public void BeginEdit()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public void EndEdit()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public void CancelEdit()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        /// <summary>
        /// Always false, matching BeginEdit, which throws before any edit can start.
        /// </summary>
        public bool IsEditing()
        {
            return false;
        }

        #endregion

        #region ITrackableCollection Members

        /// <summary>
        /// Contents cannot change through this type, so it never reports itself as dirty.
        /// </summary>
        public bool IsDirty()
        {
            return false;
        }

        public void MarkOld()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        public void MarkNew()
        {
            throw new Exception(string.Format("This list is readonly ({0}).", this));
        }

        #endregion
    }
}
