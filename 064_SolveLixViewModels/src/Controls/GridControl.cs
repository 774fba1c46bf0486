/*
 * Base for items placed on a grid layout. Position and span live in an appearance object, and the
 * grid properties below read and write straight through it with change notification. Each instance
 * starts with its own random group id. A derived class supplies the actual visual through
 * CreateControl.
 */
using System;
using System.Diagnostics;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.Controls
{
    public abstract class GridControl : NotifyObject, IGridControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private GridAppearanceProperties _appearance;
        private bool _isSelected;
        private Guid _group;

        protected GridControl(GridAppearanceProperties apperance = null)
        {
            Appearance = apperance ?? new GridAppearanceProperties();
            Group = Guid.NewGuid();
        }

        public GridAppearanceProperties Appearance
        {
            get => _appearance;
            set
            {
                // A null appearance is replaced by a default one, so the pass-through properties
                // below never dereference null. Column, span, row and row span are announced again
                // because they all read from the new object.
                _appearance = value ?? new GridAppearanceProperties();
                OnPropertyChanged(nameof(Appearance));
                OnPropertiesChanged(nameof(Column), nameof(ColumnSpan), nameof(Row), nameof(RowSpan));
            }
        }
        public int Column { get => _appearance.Column; set { _appearance.Column = value; OnPropertyChanged(nameof(Column)); } }
        public int ColumnSpan { get => _appearance.ColumnSpan; set { _appearance.ColumnSpan = value; OnPropertyChanged(nameof(ColumnSpan)); } }
        public int Row { get => _appearance.Row; set { _appearance.Row = value; OnPropertyChanged(nameof(Row)); } }
        public int RowSpan { get => _appearance.RowSpan; set { _appearance.RowSpan = value; OnPropertyChanged(nameof(RowSpan)); } }
        public bool IsSelected { get => _isSelected; set { _isSelected = value; OnPropertyChanged(nameof(IsSelected)); } }
        public Guid Group { get => _group; set { _group = value; OnPropertyChanged(nameof(Group)); } }
        public abstract object CreateControl();
    }
}
