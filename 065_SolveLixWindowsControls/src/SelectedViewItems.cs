namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// The summary entry shown when every data entry is ticked.
    /// </summary>
    public sealed class SelectedViewItemAll
    {
    }

    /// <summary>
    /// A ticked data entry in the summary, followed by a separator.
    /// </summary>
    public class SelectedViewItemData
    {
        public SelectedViewItemData(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    /// <summary>
    /// The last ticked data entry in the summary, without a separator.
    /// </summary>
    public sealed class SelectedViewItemDataLast : SelectedViewItemData
    {
        public SelectedViewItemDataLast(object data) : base(data)
        {
        }
    }
}
