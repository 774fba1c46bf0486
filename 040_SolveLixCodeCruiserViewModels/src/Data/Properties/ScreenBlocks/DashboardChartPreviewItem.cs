using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolveLix.CodeCruiser.Data.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// One measure of a chart preview: its name and a sample size in percent (a share of the whole
    /// for pie and doughnut charts).
    /// </summary>
    public sealed class DashboardChartPreviewItem
    {
        public string Name { get; private set; }

        public double Value { get; private set; }

        public static ObservableCollection<DashboardChartPreviewItem> Build(IReadOnlyList<ChartScreenBlockSeries> series, ChartTypes chartType, Func<ChartScreenBlockSeries, string> resolveName)
        {
            var shares = chartType == ChartTypes.PieChart || chartType == ChartTypes.DoughnutChart;
            return new ObservableCollection<DashboardChartPreviewItem>(series.Select((s, i) => new DashboardChartPreviewItem
            {
                Name = resolveName(s),
                Value = shares ? 100.0 / series.Count : 100.0 - 60.0 * i / Math.Max(1, series.Count)
            }));
        }
    }
}
