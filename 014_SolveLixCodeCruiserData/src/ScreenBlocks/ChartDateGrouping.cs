namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// How date values of a chart series are grouped.
    /// </summary>
    public enum ChartDateGrouping
    {
        None = 0,
        Values,
        Hour,
        Day
    }
}
