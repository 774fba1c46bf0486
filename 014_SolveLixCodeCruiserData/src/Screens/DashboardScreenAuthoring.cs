using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Screens
{
    /// <summary>
    /// Keeps chart and dashboard blocks consistent with the date fields of their data source.
    /// </summary>
    public static class DashboardScreenAuthoring
    {
        /// <summary>
        /// A dashboard sharing the screen period binds its period series to the first date field
        /// of its data source when it has none yet; false when nothing could be bound.
        /// </summary>
        public static bool TryBindSharedPeriodDate(Module module, DashboardScreenBlock dashboard)
        {
            if (!dashboard.UseSharedPeriod || dashboard.DataSource == null)
                return false;
            if (dashboard.PeriodDateSeries.EntityProperty != null)
                return true;

            var field = dashboard.DataSource.Fields.FirstOrDefault(f => IsDate(module, f));
            if (field == null)
                return false;

            dashboard.PeriodDateSeries.EntityProperty = field;
            return true;
        }

        /// <summary>
        /// Date grouping only applies to a date category: it is cleared for other fields and set to
        /// Day for a date field that has none.
        /// </summary>
        public static void NormalizeCategoryDateGrouping(Module module, IChartLikeScreenBlock chartLike)
        {
            var category = chartLike.CategorySeries;
            if (category?.EntityProperty == null)
                return;

            if (!IsDate(module, category.EntityProperty))
                category.DateGrouping = ChartDateGrouping.None;
            else if (category.DateGrouping == ChartDateGrouping.None)
                category.DateGrouping = ChartDateGrouping.Day;
        }

        /// <summary>
        /// Replaces the screen content with one dashboard block per source (one empty block
        /// without sources). With bindFields each block gets the first date field as category
        /// and a count series over the first field.
        /// </summary>
        public static void ApplyDashboardShell(Module module, Screen screen, IDataSource[] sources, bool bindFields)
        {
            var content = screen.Content;
            foreach (var child in content.Children.ToArray())
                content.Children.Remove(child);

            var index = 0;
            foreach (var source in sources.Length == 0 ? new IDataSource[] { null } : sources)
            {
                var block = new DashboardScreenBlock { DataSource = source };
                if (bindFields && source != null && module != null)
                {
                    var firstField = source.Fields.FirstOrDefault();
                    block.CategorySeries.EntityProperty = source.Fields.FirstOrDefault(f => IsDate(module, f)) ?? firstField;
                    if (firstField != null)
                        block.Series.Add(new ChartScreenBlockSeries { EntityProperty = firstField, Aggregation = ChartAggregation.Count });
                    TryBindSharedPeriodDate(module, block);
                    NormalizeCategoryDateGrouping(module, block);
                }

                content.Children.Add(new BlockRegion { Name = "Dashboard" + ++index, ScreenBlock = block });
            }
        }

        /// <summary>
        /// A new screen with a dashboard block for each of the first four queries of the module
        /// (one empty block when there are none or no module is given).
        /// </summary>
        public static Screen CreateMultiWidgetDashboardScreen(Module module, string name)
        {
            var screen = new Screen { Name = name };
            ApplyDashboardShell(module, screen, module?.DataQueries.Take(4).Cast<IDataSource>().ToArray() ?? [], true);
            return screen;
        }

        private static bool IsDate(Module module, IEntityField field)
        {
            var guid = field.GetDataType(module.GetTypesManager()).Guid;
            return guid == DataTypeGuids.DateTime || guid == DataTypeGuids.DateTimeOffset;
        }
    }
}
