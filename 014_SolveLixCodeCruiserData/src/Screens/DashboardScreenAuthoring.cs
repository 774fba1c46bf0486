using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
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

        private static bool IsDate(Module module, IEntityField field)
        {
            var guid = field.GetDataType(module.GetTypesManager()).Guid;
            return guid == DataTypeGuids.DateTime || guid == DataTypeGuids.DateTimeOffset;
        }
    }
}
