/*
 * Describes one series of a chart: its aggregation and its date grouping on top of the base block
 * property. Each value is written to JSON only when it differs from its enum default, and Clone
 * copies both fields through the copy constructor.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {

    [Serializable]
    public sealed class ChartScreenBlockSeries : ScreenBlockProperty {
        private ChartAggregation _aggregation;
        private ChartDateGrouping _dateGrouping;

        public ChartScreenBlockSeries() {
            
        }
        
        public ChartScreenBlockSeries(ChartScreenBlockSeries origin) : base(origin) {
            _aggregation = origin._aggregation;
            _dateGrouping = origin._dateGrouping;
        }
        
        /// <summary>
        /// With WhenWritingDefault, the enum member whose value is zero is never written, and
        /// reading that JSON gives the same zero value back.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ChartAggregation Aggregation {
            get => _aggregation;
            set => _aggregation = value;
        }
        
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ChartDateGrouping DateGrouping {
            get => _dateGrouping;
            set => _dateGrouping = value;
        }

        public override ScreenBlockProperty Clone() {
            return new ChartScreenBlockSeries(this);
        }
    }
}
