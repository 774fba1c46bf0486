/*
 * Describes a details field whose label sits above its control. The instance itself, as a
 * GridControlAppearance, carries the single grid cell and the spacing for the pair, while Label
 * and Control each hold their own ControlAppearance spacing with no grid placement. The private
 * copy constructor copies the inherited margin, padding and grid through base(origin) and clones
 * both nested appearances, so Label and Control must be non-null when copying.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public sealed class ControlLabelOnTopAppearance : GridControlAppearance, IDetailsControlAppearance {
        private ControlAppearance _label;
        private ControlAppearance _control;

        public ControlLabelOnTopAppearance() {
            this._label = new ControlAppearance();
            this._control = new ControlAppearance();
        }

        private ControlLabelOnTopAppearance(ControlLabelOnTopAppearance origin)
            : base(origin) {
            this._label = origin.Label.Clone();
            this._control = origin.Control.Clone();
        }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        [JsonInclude]
        public DetailsControlAppearanceType Type {
            get {
                return DetailsControlAppearanceType.OnTop;
            }
        }

        public ControlAppearance Label {
            get { return _label; }
            set { _label = value; }
        }

        public ControlAppearance Control {
            get { return _control; }
            set { _control = value; }
        }

        public IDetailsControlAppearance Clone() {
            return new ControlLabelOnTopAppearance(this);
        }

        IControlAppearance IDetailsControlAppearance.Label {
            get { return Label; }
        }

        IControlAppearance IDetailsControlAppearance.Control {
            get { return Control; }
        }
    }
}
