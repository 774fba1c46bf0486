/*
 * Models a grid container that keeps one GridAppearance per child, matched to the child by its
 * position in Children, next to lists of column and row Dimensions. Adding a child appends a
 * default appearance, and removing one deletes the appearance at that child's index.
 * GetItemAppearance reads the same index. Cloning copies each column, row and appearance through
 * its own Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public sealed class GridLayout : ScreenItem
    {
        private readonly List<Dimension> _columns;
        private readonly List<Dimension> _rows;
        /// <summary>
        /// One entry per child, at the same index the child has in Children.
        /// </summary>
        private List<GridAppearance> _itemsAppearance;

        #region Construction

        public GridLayout()
        {
            _columns = new List<Dimension>();
            _rows = new List<Dimension>();
            // Goes through the setter, which only assigns the field.
            ItemsAppearance = new List<GridAppearance>();
        }

        public GridLayout(GridLayout origin, ICloneContext context)
            : base(origin, context)
        {
            // Each element is cloned, so the copy's lists can be edited without changing the
            // origin.
            _columns = origin._columns.Select(c => c.Clone()).ToList();
            _rows = origin._rows.Select(c => c.Clone()).ToList();
            _itemsAppearance = origin._itemsAppearance.Select(a => a.Clone()).ToList();
        }
        #endregion

        [JsonIgnore]
        public override ScreenItemType Type
        {
            get { return ScreenItemType.GridLayout; }
        }
        [JsonIgnore]
        public override ActionType[] SupportedActionTypes
        {
            // No action types are offered for a grid.
            get { return Array.Empty<ActionType>(); }
        }

        /// <summary>
        /// The property has no setter, so Populate makes the JSON reader fill the existing list
        /// rather than replace it.
        /// </summary>
        [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
        public List<Dimension> Columns
        {
            get { return _columns; }
        }

        [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
        public List<Dimension> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// Settable, so unlike Columns and Rows a deserialized or assigned list replaces the
        /// current one.
        /// </summary>
        public List<GridAppearance> ItemsAppearance
        {
            get { return _itemsAppearance; }
            set { _itemsAppearance = value; }
        }
        
        public GridAppearance GetItemAppearance(IScreenItem item)
        {
            var chIndex = Children.IndexOf(item);
            // Returns null when the item isn't a child.
            return chIndex >= 0 ? ItemsAppearance[chIndex] : null;
        }

        #region ScreenItem Implementation

        public override IScreenItem Clone(ICloneContext cloneContext)
        {
            return new GridLayout(this, cloneContext);
        }
        #endregion


        #region Protected and Internal Methods

        protected override bool BeforeAddChild(IScreenItem item)
        {
            // Appends a default appearance for the new child and always accepts it.
            ItemsAppearance.Add(new GridAppearance());
            return true;
        }

        protected override bool BeforeRemoveChild(IScreenItem item)
        {
            // The index is read before the child leaves Children, so it points at the matching
            // appearance.
            var chIndex = Children.IndexOf(item);
            if (chIndex < 0)
                return false;
            ItemsAppearance.RemoveAt(chIndex);
            return true;
        }
        #endregion
    }
}
