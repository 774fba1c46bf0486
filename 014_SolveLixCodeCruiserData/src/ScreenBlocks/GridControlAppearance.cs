/*
 * Adds a grid placement to a control's margin and padding. The grid is serialized under the grid
 * key through its ToSerializedString form and read back through
 * GridAppearanceExtensions.Deserialize. The copy constructor clones the grid, and Clone is
 * overridden to return a GridControlAppearance, which callers that cast the result of Clone depend
 * on.
 */
using System;
using SolveLix.Common.Data;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public class GridControlAppearance : ControlAppearance {
        private GridAppearance _grid;

        public GridControlAppearance() {
            Grid = new GridAppearance();
        }

        protected GridControlAppearance(GridControlAppearance origin)
            : base(origin) {
            Grid = origin.Grid.Clone();
        }

        [JsonPropertyName("grid")]
        [JsonInclude]
        internal object GridForSerialization {
            get { return this._grid.ToSerializedString(); }
            set { this._grid = GridAppearanceExtensions.Deserialize(value); }
        }

        [JsonIgnore]
        public GridAppearance Grid {
            get { return _grid; }
            set { _grid = value; }
        }

        public override ControlAppearance Clone() {
            return new GridControlAppearance(this);
        }
    }
}
