/*
 * Describes a details field whose label and control occupy separate grid cells, each held as a
 * GridControlAppearance with its own grid, margin and padding. The copy constructor clones both
 * parts and casts the results back, which relies on GridControlAppearance overriding Clone to
 * return its own type; both Label and Control must be non-null when copying.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public sealed class ControlLabelStandAloneAppearance : IDetailsControlAppearance {
        private GridControlAppearance _label;
        private GridControlAppearance _control;

        public ControlLabelStandAloneAppearance() {
            this.Label = new GridControlAppearance();
            this.Control = new GridControlAppearance();
        }

        public ControlLabelStandAloneAppearance(ControlLabelStandAloneAppearance origin) {
            this.Label = (GridControlAppearance) origin.Label.Clone();
            this.Control = (GridControlAppearance) origin.Control.Clone();
        }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        [JsonInclude]
        public DetailsControlAppearanceType Type {
            get {
                return DetailsControlAppearanceType.StandAlone;
            }
        }

        public GridControlAppearance Label {
            get { return _label; }
            set { _label = value; }
        }

        public GridControlAppearance Control {
            get { return _control; }
            set { _control = value; }
        }

        public IDetailsControlAppearance Clone() {
            return new ControlLabelStandAloneAppearance(this);
        }

        IControlAppearance IDetailsControlAppearance.Label {
            get { return Label; }
        }

        IControlAppearance IDetailsControlAppearance.Control {
            get { return Control; }
        }
    }
}
