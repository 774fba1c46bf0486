namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// How the values of one chart series are combined.
    /// </summary>
    public enum ChartAggregation
    {
        None = 0,
        Count,
        Sum
    }
}
