/*
 * Holds the settings of a chart block on a screen: its chart type, display name, description,
 * category series, data series, and legend and table flags. The series list lives in the base
 * block's Properties and is exposed both as Series and, for JSON, as "series". The legend flag is
 * stored as a nullable value so that only a non-default choice is written. Clone goes through the
 * copy constructor, which clones the category series and leaves the rest of the copying to the
 * base.
 */
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.Common.Collections;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

using IScreenBlock = SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks.IScreenBlock;

using IEntityField = SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [Serializable]
    public sealed class ChartScreenBlock :
        ScreenBlock<ChartScreenBlockSeries>, IChartLikeScreenBlock
    {
        /// <summary>
        /// Only ShowLegend may be null: null means the default (legend shown) and false means
        /// hidden.
        /// </summary>
        private string _displayName;
        private string _description;
        private ChartScreenBlockSeries _categorySeries;
        private ChartTypes _chartType;
        private bool? _showLegend;
        private bool _showTable;

        public static IScreenBlock CreateDefaultConfiguration() => new ChartScreenBlock();

        /// <summary>
        /// A new block starts as a line chart with an empty category series, so CategorySeries is
        /// not null from the start.
        /// </summary>
        public ChartScreenBlock() {
            _chartType = ChartTypes.Line;
            _categorySeries = new();
        }

        /// <summary>
        /// The category series is cloned rather than shared, so editing the copy's category does
        /// not change the origin.
        /// </summary>
        public ChartScreenBlock(ChartScreenBlock origin) : base(origin) {
            _chartType = origin._chartType;
            _displayName = origin._displayName;
            _description = origin._description;
            _categorySeries = (ChartScreenBlockSeries)origin._categorySeries.Clone();
            _showLegend = origin._showLegend;
            _showTable = origin._showTable;
        }
        
        public override ScreenBlockType GetBlockType() {
            return ScreenBlockType.Chart;
        }

        public string DisplayName {
            get => _displayName;
            set => _displayName = value;
        }

        public string Description {
            get => _description;
            set => _description = value;
        }

        public ChartTypes ChartType {
            get => _chartType;
            set => _chartType = value;
        }

        [JsonIgnore] public ChartScreenBlockSeries CategorySeries => _categorySeries;

        /// <summary>
        /// JSON reads and writes the category series through this property under "category". A null
        /// read from JSON is replaced by an empty series, so CategorySeries stays non-null after
        /// loading.
        /// </summary>
        [JsonPropertyName("category")]
        [JsonInclude]
        internal ChartScreenBlockSeries CategorySeriesForSerialization {
            get => _categorySeries;
            set => _categorySeries = value ?? new();
        }

        /// <summary>
        /// The raw nullable value is exposed so that null is left out of the JSON. A legend set to
        /// true is therefore not written, and a hidden legend is written as "showLegend": false.
        /// </summary>
        [JsonPropertyName("showLegend")]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        internal bool? ShowLegendForSerialization {
            get => _showLegend;
            set => _showLegend = value;
        }

        /// <summary>
        /// Reading gives true when nothing is stored. Setting true stores null and setting false
        /// stores false. For example, ShowLegend = true leaves _showLegend null, and the getter
        /// returns true again.
        /// </summary>
        [JsonIgnore] public bool ShowLegend {
            get => _showLegend ?? true;
            set => _showLegend = value ? null : false;
        }

        /// <summary>
        /// A false ShowTable is left out of the JSON because false is the default bool.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool ShowTable {
            get => _showTable;
            set => _showTable = value;
        }

        [JsonPropertyName("series")]
        [JsonPropertyOrder(10)]
        [JsonInclude]
        [ListAsObjectJsonConverter(typeof(ChartScreenBlockSeries))]
        protected internal override List<ChartScreenBlockSeries> PropertiesForSerialization {
            get => base.PropertiesForSerialization;
            // The setter refills the existing Properties list instead of replacing it, so any
            // reference already taken through Series still sees the loaded items.
            set { 
                Properties.Clear();
                Properties.AddRange(value);
            }
        }
        
        [JsonIgnore]
        public AdvList<ChartScreenBlockSeries> Series => Properties;

        public override IScreenBlock Clone() {
            return new ChartScreenBlock(this);
        }
    }
}
