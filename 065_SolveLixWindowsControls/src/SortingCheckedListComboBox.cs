namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// A checked list of sorting items; its style gives each row the sort direction, and the tick
    /// order becomes the sorting order.
    /// </summary>
    public class SortingCheckedListComboBox : CheckedListComboBox
    {
    }
}
