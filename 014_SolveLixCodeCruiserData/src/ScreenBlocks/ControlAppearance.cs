/*
 * Holds a control's outer margin and inner padding as ThicknessData values, and maps them to and
 * from JSON strings through two serialization-only properties. Margin is written and read against
 * DefaultMargin as its reference value, and padding against 0. A new instance starts with a
 * uniform margin of DefaultMargin and an empty padding. The protected copy constructor and Copy
 * both assign Margin and Padding from another instance, and Clone is virtual so that derived
 * appearances return their own type.
 */
using System;
using SolveLix.Data.Contracts;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public class ControlAppearance : IControlAppearance {
        /// <summary>
        /// Default margin used on every side, and also passed to the ThicknessData serialization
        /// helpers so that margin strings are built and parsed relative to it.
        /// </summary>
        public const double DefaultMargin = 3.0;
        private ThicknessData _margin;
        private ThicknessData _padding;


        public ControlAppearance() {
            Margin = new ThicknessData(DefaultMargin);
            Padding = new ThicknessData();
        }

        protected ControlAppearance(ControlAppearance origin) {
            Margin = origin.Margin;
            Padding = origin.Padding;
        }

        [JsonPropertyOrder(2)]
        [JsonPropertyName("margin")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [JsonInclude]
        public string MarginForSerialization {
            get { return ThicknessData.ToSerializeString(_margin, ControlAppearance.DefaultMargin); }
            set { _margin = ThicknessData.FromSerializeString(value, ControlAppearance.DefaultMargin); }
        }

        [JsonPropertyOrder(2)]
        [JsonPropertyName("padding")]
        [JsonInclude]
        public string PaddingForSerialization {
            get { return ThicknessData.ToSerializeString(_padding, 0.0); }
            set { _padding = ThicknessData.FromSerializeString(value, 0.0); }
        }

        [JsonIgnore]
        public ThicknessData Margin {
            get { return _margin; }
            set { _margin = value; }
        }

        [JsonIgnore]
        public ThicknessData Padding {
            get { return _padding; }
            set { _padding = value; }
        }


        public void Copy(ControlAppearance original) {
            Margin = original.Margin;
            Padding = original.Padding;
        }

        public override string ToString() {
            return String.Empty;
        }

        public virtual ControlAppearance Clone() {
            return new ControlAppearance(this);
        }
    }
}
