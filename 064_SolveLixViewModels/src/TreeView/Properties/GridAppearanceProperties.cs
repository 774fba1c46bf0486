/*
 * Exposes a GridAppearance's column, row and spans for the property grid, writing each edit
 * straight through to the wrapped object and announcing it.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.Common.Data;
using Res = SolveLix.ViewModels.Properties.Resources;

namespace SolveLix.ViewModels.TreeView.Properties
{
    /// <summary>
    /// Editable cell of an item in a grid layout over a <see cref="GridAppearance"/>.
    /// </summary>
    public sealed class GridAppearanceProperties : NotifyObject
    {
        private readonly GridAppearance _appearance;

        /// <summary>
        /// The parameterless constructor wraps a new GridAppearance, so the editor works even when
        /// no existing cell is supplied.
        /// </summary>
        public GridAppearanceProperties() : this(new GridAppearance())
        {
        }

        public GridAppearanceProperties(GridAppearance appearance)
        {
            _appearance = appearance;
        }

        /// <summary>
        /// Order sets the grid sequence: column, column span, row, row span; OnPropertyChanged
        /// takes each property's own name from CallerMemberName.
        /// </summary>
        [Display(ResourceType = typeof(Res), Name = nameof(Res.GridColumn), Order = 1)]
        public int Column { get => _appearance.Column; set { _appearance.Column = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(Res), Name = nameof(Res.GridColumnSpan), Order = 2)]
        public int ColumnSpan { get => _appearance.ColumnSpan; set { _appearance.ColumnSpan = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(Res), Name = nameof(Res.GridRow), Order = 3)]
        public int Row { get => _appearance.Row; set { _appearance.Row = value; OnPropertyChanged(); } }

        [Display(ResourceType = typeof(Res), Name = nameof(Res.GridRowSpan), Order = 4)]
        public int RowSpan { get => _appearance.RowSpan; set { _appearance.RowSpan = value; OnPropertyChanged(); } }
    }
}
