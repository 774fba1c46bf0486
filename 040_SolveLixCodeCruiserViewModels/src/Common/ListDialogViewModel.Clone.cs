namespace SolveLix.CodeCruiser.ViewModels.Common;

public abstract partial class ListDialogViewModel<T>
{
    /// <summary>
    /// Makes the copy that paste and clone add to the list.
    /// </summary>
    protected abstract T ProcessClone(T item);
}
