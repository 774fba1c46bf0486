/*
 * Holds one field of a details block: how many lines it spans, whether it ends its line, and an
 * appearance whose concrete type decides whether the label sits on top. Setting Appearance updates
 * LabelOnTop from that type. SetRow and GetRowIndex cast Appearance according to LabelOnTop, so
 * the flag and the type must agree. Appearance must be set before rows are read or written, or
 * before the property is copied.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public sealed class DetailsScreenBlockProperty : ScreenBlockProperty {
        private bool _labelOnTop;
        private int _lineCount;
        private IDetailsControlAppearance _appearance;

        internal static IDetailsControlAppearance CreateAppearance(bool labelOnTop, bool standardLayout) {
            // On top: one grid cell spanning two columns at row 0 holds the label and control
            // together. Standalone: the label goes in column 0 and the control in column 1.
            // Without the standard layout, grid positions keep whatever GridAppearance starts
            // with.
            if (labelOnTop) {
                var appearance = new ControlLabelOnTopAppearance();
                if (standardLayout) {
                    appearance.Grid.Column = 0;
                    appearance.Grid.ColumnSpan = 2;
                    appearance.Grid.Row = 0;
                    appearance.Grid.RowSpan = 1;
                }

                return appearance;
            }
            else {
                var appearance = new ControlLabelStandAloneAppearance();
                if (standardLayout) {
                    appearance.Label.Grid.Column = 0;
                    appearance.Control.Grid.Column = 1;
                }

                return appearance;
            }
        }

        private bool _isEndLine = true;

        public DetailsScreenBlockProperty() {
            LineCount = 1;
        }

        public DetailsScreenBlockProperty(DetailsScreenBlockProperty origin) : base(origin) {
            _labelOnTop = origin._labelOnTop;
            _lineCount = origin._lineCount;
            _isEndLine = origin._isEndLine;
            _appearance = origin._appearance.Clone();
        }

        [JsonPropertyName("lines")]
        [JsonInclude]
        public int? LineCountForSerialization {
            // Only counts below 0 or above 1 are returned. The default of 1 gives null, and
            // reading null sets LineCount back to 1. Example: 3 lines writes 3, while 1 line
            // writes null.
            get { return LineCount < 0 || LineCount > 1 ? LineCount : default(int?); }
            set { LineCount = value ?? 1; }
        }


        [JsonPropertyName("continueLine")]
        [JsonInclude]
        internal bool ContinueLineForSerialization {
            // The inverse of IsEndLine, which defaults to true, so a new field has continueLine
            // false.
            get { return !IsEndLine; }
            set { IsEndLine = !value; }
        }

        [JsonPropertyName("appearance")]
        public IDetailsControlAppearance Appearance {
            get { return _appearance; }
            set {
                _appearance = value;
                LabelOnTop = _appearance is ControlLabelOnTopAppearance;
            }
        }

        [JsonIgnore]
        public bool LabelOnTop {
            get { return _labelOnTop; }
            set { _labelOnTop = value; }
        }

        [JsonIgnore]
        public bool IsEndLine {
            get { return _isEndLine; }
            set { _isEndLine = value; }
        }

        [JsonIgnore]
        public int LineCount {
            get { return _lineCount; }
            set { _lineCount = value; }
        }

        public void InitAppearance(bool standardLayout) {
            // Uses the current LabelOnTop, so set that flag first to choose the appearance type.
            Appearance = CreateAppearance(LabelOnTop, standardLayout);
        }

        public void SetRow(int row) {
            if (LabelOnTop) {
                ((ControlLabelOnTopAppearance) Appearance).Grid.Row = row;
            }
            else {
                var standalone = (ControlLabelStandAloneAppearance) Appearance;
                standalone.Label.Grid.Row = row;
                standalone.Control.Grid.Row = row;
            }
        }

        public int GetRowIndex() {
            return LabelOnTop
                ? ((ControlLabelOnTopAppearance) Appearance).Grid.Row
                : ((ControlLabelStandAloneAppearance)Appearance).Label.Grid.Row;
        }

        public override ScreenBlockProperty Clone() {
            return new DetailsScreenBlockProperty(this);
        }
    }
}
