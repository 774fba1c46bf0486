/*
 * Configures a chart-style dashboard block. The inherited property list serves as the chart's data
 * series, joined by a category series, a period-date series, a chart type (Bar by default) and
 * display flags. The ChartScreenBlockSeries fields are guarded against null: the constructor
 * creates both, the serialization setters replace null with a fresh series, and PeriodDateSeries
 * creates one on demand. Several flags are stored so that their default is left out of the JSON,
 * and the copy constructor clones both series fields rather than sharing them.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public sealed class DashboardScreenBlock : ScreenBlock<ChartScreenBlockSeries>, IChartLikeScreenBlock {
        private string _displayName;
        private string _description;
        private ChartScreenBlockSeries _categorySeries;
        private ChartScreenBlockSeries _periodDateSeries;
        private ChartTypes _chartType;
        private bool _useSharedPeriod;

        public static IScreenBlock CreateDefaultConfiguration() {
            return new DashboardScreenBlock();
        }

        public DashboardScreenBlock() {
            _chartType = ChartTypes.Bar;
            _categorySeries = new ChartScreenBlockSeries();
            _periodDateSeries = new ChartScreenBlockSeries();

            _useSharedPeriod = true;
        }

        public DashboardScreenBlock(DashboardScreenBlock origin)
            : base(origin) {
            _chartType = origin._chartType;
            _displayName = origin._displayName;
            _description = origin._description;
            _categorySeries = (ChartScreenBlockSeries) origin._categorySeries.Clone();
            // A source whose period-date series is null gets a new empty series instead of a
            // clone.
            _periodDateSeries = origin._periodDateSeries == null ? new ChartScreenBlockSeries() : (ChartScreenBlockSeries) origin._periodDateSeries.Clone();
            _useSharedPeriod = origin._useSharedPeriod;
            _showLegend = origin._showLegend;
            _showTable = origin._showTable;
        }

        public override ScreenBlockType GetBlockType() {
            return ScreenBlockType.Dashboard;
        }

        public string DisplayName {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        public ChartTypes ChartType {
            get { return _chartType; }
            set { _chartType = value; }
        }

        [JsonIgnore]
        public ChartScreenBlockSeries CategorySeries {
            get { return _categorySeries; }
        }

        [JsonPropertyName("category")]
        [JsonInclude]
        internal ChartScreenBlockSeries CategorySeriesForSerialization {
            get { return this._categorySeries; }
            // A null category value in the JSON is replaced with an empty series.
            set { this._categorySeries = value ?? new ChartScreenBlockSeries(); }
        }

        [JsonIgnore]
        public ChartScreenBlockSeries PeriodDateSeries {
            get { return _periodDateSeries ?? (_periodDateSeries = new ChartScreenBlockSeries()); }
        }

        [JsonPropertyName("periodDate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonInclude]
        internal ChartScreenBlockSeries PeriodDateSeriesForSerialization {
            get {
                var series = _periodDateSeries;
                // Returns null when the series has neither an entity property nor a non-blank
                // binding member name, so WhenWritingNull leaves the periodDate key out.
                if (series?.EntityProperty == null && string.IsNullOrWhiteSpace(_periodDateSeries?.BindingMemberName)) {
                    return null;
                }

                return _periodDateSeries;
            }

            set { this._periodDateSeries = value ?? new ChartScreenBlockSeries(); }
        }

        public bool UseSharedPeriod {
            get { return _useSharedPeriod; }
            set { _useSharedPeriod = value; }
        }

        private bool? _showLegend;

        [JsonPropertyName("showLegend")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonInclude]
        internal bool? ShowLegendForSerialization {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        [JsonIgnore]
        public bool ShowLegend {
            // A null backing value means the default of true. The setter stores null for true and
            // false for false, so showLegend is written only when the legend is hidden. Example:
            // ShowLegend = true leaves _showLegend null and no key is emitted, while ShowLegend =
            // false writes false.
            get { return _showLegend ?? true; }
            set { this._showLegend = value ? default(bool?) : false; }
        }

        private bool _showTable;

        /// <summary>
        /// A false value is left out of the JSON.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool ShowTable {
            get { return _showTable; }
            set { _showTable = value; }
        }

        [JsonPropertyName("series")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(ChartScreenBlockSeries))]
        [JsonInclude]
        protected internal override List<ChartScreenBlockSeries> PropertiesForSerialization {
            get { return base.PropertiesForSerialization; }
            set {
                // Clears before adding, so reading replaces the series list rather than appending
                // to the items already present.
                this.Properties.Clear();
                this.Properties.AddRange(value);
            }
        }

        [JsonIgnore]
        public AdvList<ChartScreenBlockSeries> Series {
            get { return Properties; }
        }

        public override IScreenBlock Clone() {
            return new DashboardScreenBlock(this);
        }
    }
}
