using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.Common.Collections;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Block drawn as a chart: a category series plus value series.
    /// </summary>
    public interface IChartLikeScreenBlock : IScreenBlock
    {
        string DisplayName { get; set; }

        ChartTypes ChartType { get; set; }

        ChartScreenBlockSeries CategorySeries { get; }

        AdvList<ChartScreenBlockSeries> Series { get; }

        bool ShowLegend { get; }

        bool ShowTable { get; }
    }
}
