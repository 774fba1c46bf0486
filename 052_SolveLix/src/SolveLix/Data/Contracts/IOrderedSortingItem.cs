/*
 * Extends a sortable item with a settable integer order next to its Sorting value.
 */
namespace SolveLix.Data.Contracts;

public interface IOrderedSortingItem : ISortingItem
{
    public int SortingOrder { get; set; }
}
