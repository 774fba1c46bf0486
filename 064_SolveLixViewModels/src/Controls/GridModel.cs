/*
 * Keeps a grid's column and row definitions and the controls placed in it, and keeps percent-sized
 * dimensions summing to 100 as dimensions are added or removed. AddDimension and RemoveDimension
 * rescale every non-auto percent entry in the affected collection. AddControl can put a control in
 * the cell after the last occupied one, adding a row when the grid is full, and it then clamps the
 * control's position to the current bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SolveLix.Common.Data;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.Controls
{
    public sealed class GridModel
    {
        private readonly ObservableCollection<IGridControl> _controls;
        private readonly ObservableCollection<DimensionProperties> _columns;
        private readonly ObservableCollection<DimensionProperties> _rows;

        public GridModel(ObservableCollection<DimensionProperties> columns = null, ObservableCollection<DimensionProperties> rows = null)
        {
            // Passed-in collections are stored as they are, so changes the caller makes to them
            // show up in Columns and Rows.
            _columns = columns ?? new ObservableCollection<DimensionProperties>();
            _rows = rows ?? new ObservableCollection<DimensionProperties>();
            _controls = new ObservableCollection<IGridControl>();
        }

        public IReadOnlyCollection<DimensionProperties> Columns => _columns;

        public IReadOnlyCollection<DimensionProperties> Rows => _rows;

        public IReadOnlyCollection<IGridControl> Controls => _controls;

        public DimensionProperties AddColumn(DimensionProperties column = null) { return AddDimension(_columns, column); }

        public void RemoveColumnAt(int index = -1)
        {
            if (_columns.Count == 0) return;
            // A negative index means the last column; an index past the end throws from the
            // collection indexer.
            if (index < 0) index = _columns.Count - 1;
            RemoveColumn(_columns[index]);
        }

        public void RemoveColumn(DimensionProperties column) { RemoveDimension(_columns, column); }

        public DimensionProperties AddRow(DimensionProperties row = null) { return AddDimension(_rows, row); }

        public void RemoveRowAt(int index = -1)
        {
            if (_rows.Count == 0) return;
            if (index < 0) index = _rows.Count - 1;
            RemoveRow(_rows[index]);
        }

        public void RemoveRow(DimensionProperties row) { RemoveDimension(_rows, row); }

        public void AddControl(IGridControl control, bool addToEnd = false)
        {
            if (_controls.Contains(control)) return;

            if (addToEnd)
            {
                // Takes the bottom-most occupied row and the rightmost control in that row. On an
                // empty grid this gives row 0, column -1, so on a 1×1 grid the branch below moves
                // the control to column 0.
                int row = _controls.Count == 0 ? 0 : _controls.Max(c => c.Row);
                int column = _controls.Count == 0 ? -1 : _controls.Where(c => c.Row == row).Max(c => c.Column);

                // When the last cell is taken, a new default row is added and placement starts at
                // its first column. Example: with two columns, two rows and controls at (row 0,
                // column 0) and (row 0, column 1), column 1 is already the last, so the third
                // branch moves to row 1, column 0.
                if (row == Rows.Count - 1 && column == Columns.Count - 1)
                {
                    AddDimension(_rows, null);
                    column = 0;
                    row = _rows.Count - 1;
                }
                else if (column < Columns.Count - 1) column += 1;
                else if (row < Rows.Count - 1)
                {
                    row += 1;
                    column = 0;
                }

                control.Column = column;
                control.Row = row;
            }

            // Clamps only from above; with no columns or rows the position becomes -1.
            control.Column = Math.Min(control.Column, Columns.Count - 1);
            control.Row = Math.Min(control.Row, Rows.Count - 1);
            control.PropertyChanged += Control_PropertyChanged;
            _controls.Add(control);
        }

        public void RemoveControl(params IGridControl[] controls)
        {
            // The removal happens inside the filter, so only controls that were actually in the
            // grid get unsubscribed.
            foreach (IGridControl control in controls.Where(control => _controls.Remove(control))) control.PropertyChanged -= Control_PropertyChanged;
        }

        private void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private static DimensionProperties[] GetPercentDimensions(ICollection<DimensionProperties> collection)
        {
            return collection.Where(d => !d.AutoSize && d.Unit == DimensionUnit.Percent).ToArray();
        }

        private static DimensionProperties AddDimension(ICollection<DimensionProperties> collection, DimensionProperties value)
        {
            bool isNew = value == null;
            if (isNew)
            {
                var percentDimensions = GetPercentDimensions(collection);
                int length = percentDimensions.Length;
                // Shrinks each percent share by n/(n+1) to make room, and the new entry takes what
                // is left of 100. Two entries at 50 become 33.33 each, and the new one gets 33.33.
                foreach (var dim in percentDimensions) dim.Value = dim.Value * length / (length + 1);
                double? pixels = 100 - percentDimensions.Sum(d => d.Value);
                value = new DimensionProperties { Value = pixels };
            }
            collection.Add(value);
            if (!isNew && value.Unit == DimensionUnit.Percent)
            {
                var percentDimensions = GetPercentDimensions(collection);
                double? sum = percentDimensions.Sum(d => d.Value);
                // A supplied percent entry is absorbed by scaling all percent shares so they add
                // up to 100. The first share is then set to 100 minus the rest, so rounding leaves
                // the total exact. Example: adding 50 to 50 and 50 gives a sum of 150 and three
                // shares of about 33.33.
                foreach (var dim in percentDimensions) dim.Value = dim.Value * 100 / sum;
                var dimension = percentDimensions.First();
                dimension.Value = 100 - percentDimensions.Skip(1).Sum(d => d.Value);
            }
            return value;
        }

        private static void RemoveDimension(ICollection<DimensionProperties> collection, DimensionProperties dimention)
        {
            if (!collection.Remove(dimention)) return;
            if (dimention.Unit != DimensionUnit.Percent) return;
            var percentDimensions = GetPercentDimensions(collection);
            if (percentDimensions.Length == 0) return;
            int length = percentDimensions.Length;
            // Scales the remaining shares by (n+1)/n, which restores an even split: three shares
            // at 33.33 with one removed become 50 and 50. The first share then absorbs any
            // rounding.
            foreach (var dim in percentDimensions) dim.Value = dim.Value * (length + 1) / length;
            var dimension = percentDimensions.First();
            dimension.Value = 100 - percentDimensions.Skip(1).Sum(d => d.Value);
        }
    }
}
