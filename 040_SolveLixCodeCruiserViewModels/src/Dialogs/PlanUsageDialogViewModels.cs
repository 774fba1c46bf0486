/*
 * Immutable display models for a plan usage dialog: request rows with formatted date, model and
 * token text, legend entries, chart series built from a brush and a point collection, positioned
 * chart labels, and upgrade options with a price. All values are set in the constructors; only the
 * request row derives any text itself.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    public sealed class PlanUsageRequestRowViewModel
    {
        public PlanUsageRequestRowViewModel(string model, long tokens, DateTime createdAtUtc)
        {
            // A blank or whitespace model name shows as "unknown"; any other name is trimmed.
            Model = string.IsNullOrWhiteSpace(model) ? "unknown" : model.Trim();
            // Negative token counts are clamped to 0 before formatting.
            Tokens = Math.Max(0, tokens);
            TokensText = FormatTokens(Tokens);
            // ToUniversalTime leaves a Utc value as it is and treats Local or Unspecified values
            // as local time. The output shows the abbreviated month, the day, a 12-hour time with
            // AM/PM and a " UTC" suffix, formatted with invariant culture.
            DateText = createdAtUtc.ToUniversalTime().ToString("MMM d, hh:mm tt", CultureInfo.InvariantCulture) + " UTC";
            // Every row gets the same type text.
            TypeText = "Included";
        }

        public string DateText { get; }
        public string TypeText { get; }
        public string Model { get; }
        public long Tokens { get; }
        public string TokensText { get; }

        /// <summary>
        /// Shortens large counts to at most one decimal place. Examples: 1_500_000 gives "1.5M",
        /// 2_000 gives "2K", 999 gives "999". The M and K branches format with the current culture,
        /// while the plain branch uses invariant grouping.
        /// </summary>
        private static string FormatTokens(long value)
        {
            if (value >= 1_000_000)
                return string.Format("{0:0.#}M", value / 1_000_000d);
            if (value >= 1_000)
                return string.Format("{0:0.#}K", value / 1_000d);
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }
    }

    public sealed class PlanUsageLegendItemViewModel
    {
        public PlanUsageLegendItemViewModel(string model, Brush brush)
        {
            Model = model;
            Brush = brush;
        }

        public string Model { get; }
        public Brush Brush { get; }
    }

    public sealed class PlanUsageChartSeriesViewModel
    {
        /// <summary>
        /// Stores the fill brush and the polygon points exactly as given; nothing here computes the
        /// chart geometry.
        /// </summary>
        public PlanUsageChartSeriesViewModel(Brush fill, PointCollection points)
        {
            Fill = fill;
            Points = points;
        }

        public Brush Fill { get; }
        public PointCollection Points { get; }
    }

    public sealed class PlanUsageChartLabelViewModel
    {
        /// <summary>
        /// Left and Top are stored exactly as given, for placing the label text.
        /// </summary>
        public PlanUsageChartLabelViewModel(string text, double left, double top)
        {
            Text = text;
            Left = left;
            Top = top;
        }

        public string Text { get; }
        public double Left { get; }
        public double Top { get; }
    }

    public sealed class PlanUpgradeOptionViewModel
    {
        /// <summary>
        /// AmountUsd is a decimal and is stored unchanged alongside the plan code and display
        /// strings.
        /// </summary>
        public PlanUpgradeOptionViewModel(string planCode, string title, string subtitle, decimal amountUsd)
        {
            PlanCode = planCode;
            Title = title;
            Subtitle = subtitle;
            AmountUsd = amountUsd;
        }

        public string PlanCode { get; }
        public string Title { get; }
        public string Subtitle { get; }
        public decimal AmountUsd { get; }
    }
}
