/*
 * Declares a contract for items exposing a readable and writable Sorting value.
 */
using SolveLix.Common.Data;

namespace SolveLix.Data.Contracts;

public interface ISortingItem
{
    public Sorting Sorting { get; set; }
}
