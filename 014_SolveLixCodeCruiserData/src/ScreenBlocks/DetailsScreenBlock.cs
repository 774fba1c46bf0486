/*
 * Configures a details form block laid out as a grid. Column and row sizes are Dimension lists,
 * the inherited property list holds the fields, and flags select a custom layout or inline
 * editing. Fields are written ordered by row index and then by name. Unless a custom layout is on,
 * moving fields in the list swaps their row indexes, so the grid order follows the list order. The
 * copy constructor clones every column and row Dimension.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Common.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {

    [System.Serializable]
    public sealed class DetailsScreenBlock : ScreenBlock<DetailsScreenBlockProperty> {
        public const int StandardRowHeight = 27;

        bool _hasCustomLayout;

        public static IScreenBlock CreateDefaultConfiguration() {
            // The default layout has two columns: the first fixed at 170 absolute units, the
            // second with value 100 and the Dimension's default unit.
            return new DetailsScreenBlock {
                Columns = {
                    new Dimension() {Value = 170, Unit = DimensionUnit.Absolute},
                    new Dimension() {Value = 100},
                }
            };
        }

        private readonly List<Dimension> _columns;
        private readonly List<Dimension> _rows;
        private byte _standardLayoutColumns;
        private string _customKey;
        private bool _hasInlineEdit;

        public DetailsScreenBlock() {
            _columns = new List<Dimension>();
            _rows = new List<Dimension>();
            // New blocks start with one standard layout column; StandardLayoutColumns is marked
            // JsonIgnore, so it is not part of the JSON.
            StandardLayoutColumns = 1;
        }

        public DetailsScreenBlock(DetailsScreenBlock origin) : base(origin) {
            _hasCustomLayout = origin._hasCustomLayout;
            _customKey = origin._customKey;
            _columns = origin._columns.Select(c => c.Clone()).ToList();
            _rows = origin._rows.Select(r => r.Clone()).ToList();
            _standardLayoutColumns = origin._standardLayoutColumns;
            _hasInlineEdit = origin._hasInlineEdit;
        }

        public override ScreenBlockType GetBlockType() {
            return ScreenBlockType.Details;
        }

        [JsonPropertyName("custom")]
        public bool HasCustomLayout {
            get { return _hasCustomLayout; }
            set { _hasCustomLayout = value; }
        }


        [JsonPropertyName("customViewName")]
        public string CustomKey {
            get { return _customKey; }
            set { _customKey = value; }
        }

        [JsonPropertyName("inlineEdit")]
        public bool HasInlineEdit {
            get { return _hasInlineEdit; }
            set { _hasInlineEdit = value; }
        }


        [JsonPropertyName("gridColumns")]
        [JsonInclude]
        public List<object> ColumnsForSerialization {
            // Each Dimension is written in its own ToJsonString form, cast to object so the list
            // can carry it.
            get { return _columns.Select(d => (object) d.ToJsonString()).ToList(); }
            set {
                if (value != null) {
                    // Parsed entries are appended to the existing list rather than replacing it,
                    // and a null value changes nothing. Reading into a block that already has
                    // columns keeps the old ones ahead of the new.
                    _columns.AddRange(value.Select(Dimension.ParseJson));
                }
            }
        }

        [JsonPropertyName("gridRows")]
        [JsonInclude]
        public List<object> RowsForSerialization {
            get { return _rows.Select(d => (object) d.ToJsonString()).ToList(); }
            set {
                if (value != null) {
                    // Rows follow the same append-only rule as gridColumns.
                    _rows.AddRange(value.Select(Dimension.ParseJson));
                }
            }
        }

        [JsonIgnore]
        public List<Dimension> Columns {
            get { return _columns; }
        }

        [JsonIgnore]
        public List<Dimension> Rows {
            get { return _rows; }
        }

        [JsonIgnore]
        public byte StandardLayoutColumns {
            get { return _standardLayoutColumns; }
            set { _standardLayoutColumns = value; }
        }

        public override IScreenBlock Clone() {
            return new DetailsScreenBlock(this);
        }

        [JsonPropertyName("fields")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(DetailsScreenBlockProperty))]
        [JsonInclude]
        protected internal override List<DetailsScreenBlockProperty> PropertiesForSerialization {
            get { return base.PropertiesForSerialization; }
            set { base.PropertiesForSerialization = value; }
        }

        protected override AdvList<DetailsScreenBlockProperty> GetPropertiesAdvList(List<DetailsScreenBlockProperty> propertiesColl) {
            // MoveProperties is the only callback handed to the list; the other arguments are
            // null.
            return new AdvList<DetailsScreenBlockProperty>(propertiesColl, null, null, null,
                null,
                null, MoveProperties
            );
        }

        protected override IEnumerable<DetailsScreenBlockProperty> GetPropertiesForSerializationInternal() {
            // Writes fields in grid order: lowest row first, with ties broken by Name.
            return base.GetPropertiesForSerializationInternal().OrderBy(p => p.GetRowIndex())
                .ThenBy(p => p.Name);
        }


        private void MoveProperties(int count, int oldStartingIndex, int newStartingIndex, System.Collections.Generic.IList<DetailsScreenBlockProperty> list) {
            // With the standard layout, each moved field trades its row with the field at the
            // matching target position before the list itself is reordered. Example: count 1, old
            // 0, new 2, with rows 0 and 2 at those positions. The first field gets row 2, the
            // third gets row 0, and then Move relocates the item.
            if (!HasCustomLayout) {
                for (int i = 0; i < count; i++) {
                    var oldP = list[oldStartingIndex + i];
                    var newP = list[newStartingIndex + i];

                    var oldRow = oldP.GetRowIndex();
                    var newRow = newP.GetRowIndex();

                    oldP.SetRow(newRow);
                    newP.SetRow(oldRow);
                }
            }

            list.Move(count, oldStartingIndex, newStartingIndex);
        }
    }
}
