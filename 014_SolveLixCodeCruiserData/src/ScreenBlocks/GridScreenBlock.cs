/*
 * Configures a list-style grid block whose fields are GridScreenBlockProperty items from the
 * inherited list, plus flags for the context menu, quick filter, inline editing, paging and cell
 * wrapping. New blocks allow the management context menu and paging at 100 items per page. The
 * copy constructor takes all six values from the source, and SupportWizard is always true for this
 * block type.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks {
    [System.Serializable]
    public sealed class GridScreenBlock : ScreenBlock<GridScreenBlockProperty> {
        public static IScreenBlock CreateDefaultConfiguration() {
            return new GridScreenBlock();
        }

        private bool _allowManagementContextMenu;
        private bool _hasQuickFilter;
        private bool _enabledPaging;
        private int _itemsOnPage;
        private bool _wrapDataInGridCell;
        private bool _hasInlineEdit;

        /// <summary>
        /// Marks the parameterless constructor for System.Text.Json, so blocks read from JSON start
        /// from these defaults and keep them for any key that is missing.
        /// </summary>
        [JsonConstructor]
        public GridScreenBlock() {
            _itemsOnPage = 100;
            _enabledPaging = true;
            _allowManagementContextMenu = true;
        }

        public GridScreenBlock(GridScreenBlock origin)
            : base(origin) {
            _itemsOnPage = 100;
            _enabledPaging = true;
            _allowManagementContextMenu = true;
            _allowManagementContextMenu = origin._allowManagementContextMenu;
            _hasQuickFilter = origin._hasQuickFilter;
            _hasInlineEdit = origin._hasInlineEdit;
            _enabledPaging = origin._enabledPaging;
            _itemsOnPage = origin._itemsOnPage;
            _wrapDataInGridCell = origin._wrapDataInGridCell;
        }

        public override ScreenBlockType GetBlockType() {
            return ScreenBlockType.Grid;
        }

        [JsonPropertyName("wrapData")]
        public bool WrapDataInGridCell {
            get { return _wrapDataInGridCell; }
            set { _wrapDataInGridCell = value; }
        }

        [JsonPropertyName("quickFilter")]
        public bool HasQuickFilter {
            get { return _hasQuickFilter; }
            set { _hasQuickFilter = value; }
        }

        [JsonPropertyName("inlineEdit")]
        public bool HasInlineEdit {
            get { return _hasInlineEdit; }
            set { _hasInlineEdit = value; }
        }

        [JsonPropertyName("paging")]
        public bool EnabledPaging {
            get { return _enabledPaging; }
            set { _enabledPaging = value; }
        }

        /// <summary>
        /// Has no JsonPropertyName, so its JSON name comes from the serializer's naming settings.
        /// </summary>
        public int ItemsOnPage {
            get { return _itemsOnPage; }
            set { _itemsOnPage = value; }
        }

        [JsonPropertyName("fields")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(GridScreenBlockProperty))]
        [JsonInclude]
        protected internal override List<GridScreenBlockProperty> PropertiesForSerialization {
            // Both accessors defer to the base list; only the JSON name fields, the order and the
            // converter differ.
            get { return base.PropertiesForSerialization; }
            set { base.PropertiesForSerialization = value; }
        }

        [JsonIgnore]

        public override bool SupportWizard {
            get { return true; }
        }

        public override IScreenBlock Clone() {
            return new GridScreenBlock(this);
        }
    }
}
