using System.Collections.Generic;

namespace BusinessFramework.Contracts.Interfaces;

/// <summary>
/// A list that takes part in edit levels and tracks the items added and deleted since it was
/// last marked old.
/// </summary>
public interface IUndoableList<T> : IList<T>, IUndoable, ITrackable
{
	IList<T> GetDeletedItems();
	IList<T> GetAddedItems();
}
