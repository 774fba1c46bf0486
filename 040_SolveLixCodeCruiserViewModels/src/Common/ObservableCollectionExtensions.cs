using System.Collections.ObjectModel;

namespace SolveLix.CodeCruiser.ViewModels.Common;

/// <summary>
/// Moves an item one place up or down in a list editor's items; an item at the edge or not in the
/// list stays where it is.
/// </summary>
internal static class ObservableCollectionExtensions
{
    public static void MoveUp<T>(this ObservableCollection<T> items, T item)
    {
        var index = items.IndexOf(item);
        if (index > 0)
            items.Move(index, index - 1);
    }

    public static void MoveDown<T>(this ObservableCollection<T> items, T item)
    {
        var index = items.IndexOf(item);
        if (index >= 0 && index < items.Count - 1)
            items.Move(index, index + 1);
    }
}
