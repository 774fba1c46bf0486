namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Chart kind drawn by a chart or dashboard block.
    /// </summary>
    public enum ChartTypes
    {
        None = 0,
        Line,
        Bar,
        LineChart,
        AreaChart,
        BarChart,
        PieChart,
        DoughnutChart,
        ProfitChart
    }
}
