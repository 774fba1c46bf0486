namespace SolveLix.Common.Data
{
    /// <summary>
    /// Sort direction. The other names are kept for older callers and mean the same values.
    /// </summary>
    public enum Sorting
    {
        None = 0,
        Ascending = 1,
        Descending = 2,

        NotSorted = None,
        Unspecified = None,
        Asc = Ascending,
        Desc = Descending,
    }
}
