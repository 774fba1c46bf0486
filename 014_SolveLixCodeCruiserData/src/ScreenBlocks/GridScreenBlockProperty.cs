/*
 * Holds the per-column display settings of a grid block and copies them, together with the base
 * property settings, when the column is cloned.
 */
using System;
using SolveLix.Common.Data;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// One column of a grid block.
    /// </summary>
    [Serializable]
    public sealed class GridScreenBlockProperty : ScreenBlockProperty
    {
        public GridScreenBlockProperty()
        {
        }

        private GridScreenBlockProperty(GridScreenBlockProperty origin) : base(origin)
        {
            Hidden = origin.Hidden;
            Sortable = origin.Sortable;
            Sorting = origin.Sorting;
            AutoSize = origin.AutoSize;
            Width = origin.Width;
        }

        public bool Hidden { get; set; }

        /// <summary>
        /// New columns start sortable and auto-sized; the copy constructor carries over whatever
        /// values the origin has.
        /// </summary>
        public bool Sortable { get; set; } = true;

        public Sorting Sorting { get; set; }

        /// <summary>
        /// When false, the column takes Width.
        /// </summary>
        public bool AutoSize { get; set; } = true;

        public double Width { get; set; }

        public override ScreenBlockProperty Clone() => new GridScreenBlockProperty(this);
    }
}
