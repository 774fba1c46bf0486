namespace BusinessFramework.Contracts.Interfaces;

/// <summary>
/// Represents an undoable operation
/// </summary>
public interface IUndoable
{
    /// <summary>
    /// Begin an edit operation on an object
    /// </summary>
    void BeginEdit();

    /// <summary>
    /// End an edit operation on an object
    /// </summary>
    void EndEdit();

    /// <summary>
    /// Revert all changes made to an object during an edit operation
    /// </summary>
    void CancelEdit();

    /// <summary>
    /// Is this object in a state where it is doing a multilevel undoable edit operation
    /// </summary>
    bool IsEditing();

    /// <summary>
    /// Returns the current nesting depth of edits; each BeginEdit opens a level that EndEdit or
    /// CancelEdit closes.
    /// </summary>
    int GetEditLevel();
}
