// Stand-in for Telerik UI for WPF (not served on NuGet): RadGridView on WPF's DataGrid. Its
// columns are GridViewColumn objects, each driving one DataGrid column; widths the user drags,
// sort orders the user clicks and columns the user moves come back to them as values and events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            AutoGenerateColumns = false;
            Columns.CollectionChanged += OnColumnsChanged;
            // The delete command asks Deleting first; a cancelled delete removes nothing.
            CommandManager.AddPreviewExecutedHandler(this, (s, e) =>
            {
                if (e.Command != DeleteCommand) return;
                var args = new GridViewDeletingEventArgs();
                Deleting?.Invoke(this, args);
                e.Handled = args.Cancel;
            });
        }

        public new GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;

        public new event EventHandler<GridViewColumnEventArgs> ColumnReordered;

        internal void RaiseColumnWidthChanged(GridViewColumn column) => ColumnWidthChanged?.Invoke(this, new ColumnWidthChangedEventArgs(column));

        /// <summary>Sorts the rows by every column whose SortingState is set, in column order.</summary>
        internal void ApplySorting()
        {
            if (!Items.CanSort) return;
            Items.SortDescriptions.Clear();
            foreach (var column in Columns.Where(c => c.SortingState != SortingState.None && !string.IsNullOrEmpty(c.Column.SortMemberPath)))
            {
                Items.SortDescriptions.Add(new SortDescription(column.Column.SortMemberPath,
                    column.SortingState == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }
        }

        protected override void OnColumnReordered(DataGridColumnEventArgs e)
        {
            base.OnColumnReordered(e);
            var column = Columns.FirstOrDefault(c => c.Column == e.Column);
            if (column != null) ColumnReordered?.Invoke(this, new GridViewColumnEventArgs(column));
        }

        protected override DependencyObject GetContainerForItemOverride() => new GridViewRow();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is GridViewRow;

        /// <summary>The DataGrid's columns follow Columns: same columns, same order.</summary>
        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset) base.Columns.Clear();
            foreach (GridViewColumn column in e.OldItems ?? Array.Empty<GridViewColumn>())
            {
                base.Columns.Remove(column.Column);
                column.Owner = null;
            }

            var index = e.NewStartingIndex;
            foreach (GridViewColumn column in e.NewItems ?? Array.Empty<GridViewColumn>())
            {
                column.Owner = this;
                // An index kept from an earlier grid would not fit this one.
                column.Column.ClearValue(DataGridColumn.DisplayIndexProperty);
                base.Columns.Insert(index < 0 ? base.Columns.Count : index++, column.Column);
            }
        }
    }

    /// <summary>A RadGridView for hierarchical rows; here the rows are shown flat.</summary>
    public class RadTreeListView : RadGridView
    {
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public void AddRange(IEnumerable<GridViewColumn> columns)
        {
            foreach (var column in columns) Add(column);
        }

        public void RemoveItems(IEnumerable<GridViewColumn> columns)
        {
            foreach (var column in columns.ToList()) Remove(column);
        }
    }

    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>Same members, in the same order, as DataGridLengthUnitType.</summary>
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }

    /// <summary>A column width: pixels, a share of the free space (Star), or sized to content.</summary>
    [TypeConverter(typeof(GridViewLengthConverter))]
    public readonly struct GridViewLength
    {
        public GridViewLength(double value, GridViewLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; }

        public GridViewLengthUnitType UnitType { get; }

        public bool IsAuto => UnitType == GridViewLengthUnitType.Auto;

        internal DataGridLength ToDataGridLength() => new DataGridLength(Value, (DataGridLengthUnitType)UnitType);

        internal static GridViewLength From(DataGridLength length) => new GridViewLength(length.Value, (GridViewLengthUnitType)length.UnitType);
    }

    /// <summary>Reads a width from text such as "Auto", "120" or "2*".</summary>
    public sealed class GridViewLengthConverter : TypeConverter
    {
        private static readonly DataGridLengthConverter Inner = new DataGridLengthConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => Inner.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            GridViewLength.From((DataGridLength)Inner.ConvertFrom(context, culture, value));
    }

    /// <summary>
    /// A column of RadGridView. It stays outside the visual tree, so its bindings read its own
    /// DataContext; its values drive the DataGrid column that shows it.
    /// </summary>
    public class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null, (c, v) => c._headerCell.Content = v);

        public static readonly DependencyProperty WidthProperty = Register(nameof(Width), typeof(GridViewLength), default(GridViewLength),
            (c, v) => c.Column.Width = ((GridViewLength)v).ToDataGridLength());

        public static readonly DependencyProperty IsVisibleProperty = Register(nameof(IsVisible), typeof(bool), true,
            (c, v) => c.Column.Visibility = (bool)v ? Visibility.Visible : Visibility.Collapsed);

        public static readonly DependencyProperty IsSortableProperty = Register(nameof(IsSortable), typeof(bool), true, (c, v) => c.Column.CanUserSort = (bool)v);

        public static readonly DependencyProperty SortingStateProperty = Register(nameof(SortingState), typeof(SortingState), SortingState.None, (c, v) =>
        {
            c.Column.SortDirection = (SortingState)v == SortingState.None ? null
                : (SortingState)v == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
            c.Owner?.ApplySorting();
        });

        internal readonly ShownColumn Column = new ShownColumn();
        internal RadGridView Owner;
        private readonly GridViewHeaderCell _headerCell;
        private bool _syncing;

        public GridViewColumn()
        {
            _headerCell = new GridViewHeaderCell { DataColumn = this };
            Column.Header = _headerCell;
            Column.Width = DataGridLength.Auto;
            Column.Changed = property =>
            {
                if (property == DataGridColumn.WidthProperty) OnColumnWidthChanged();
                if (property != DataGridColumn.SortDirectionProperty) return;
                Sync(SortingStateProperty, Column.SortDirection == null ? SortingState.None
                    : Column.SortDirection == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending);
            };
        }

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public GridViewLength Width { get => (GridViewLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        public bool IsSortable { get => (bool)GetValue(IsSortableProperty); set => SetValue(IsSortableProperty, value); }

        public SortingState SortingState { get => (SortingState)GetValue(SortingStateProperty); set => SetValue(SortingStateProperty, value); }

        public bool IsReadOnly { get => Column.IsReadOnly; set => Column.IsReadOnly = value; }

        public bool IsReorderable { get => Column.CanUserReorder; set => Column.CanUserReorder = value; }

        public int DisplayIndex { get => Column.DisplayIndex; set => Column.DisplayIndex = value; }

        /// <summary>Shows (and edits) each cell through this template, with the row as its data.</summary>
        public DataTemplate CellTemplate { get => Column.CellTemplate; set => Column.CellTemplate = value; }

        private static DependencyProperty Register(string name, Type type, object defaultValue, Action<GridViewColumn, object> apply) =>
            DependencyProperty.Register(name, type, typeof(GridViewColumn), new FrameworkPropertyMetadata(defaultValue, (d, e) =>
            {
                var column = (GridViewColumn)d;
                if (column._syncing) return;
                column._syncing = true;
                try
                {
                    apply(column, e.NewValue);
                }
                finally
                {
                    column._syncing = false;
                }
            }));

        /// <summary>Takes a value the DataGrid column changed, keeping any binding of the property.</summary>
        private void Sync(DependencyProperty property, object value)
        {
            if (_syncing) return;
            _syncing = true;
            try
            {
                SetCurrentValue(property, value);
            }
            finally
            {
                _syncing = false;
            }
        }

        /// <summary>
        /// Layout passes only refine the shown width; a new kind, or a new size of a pixel or star
        /// width, is a real change.
        /// </summary>
        private void OnColumnWidthChanged()
        {
            var width = GridViewLength.From(Column.Width);
            var sized = width.UnitType == GridViewLengthUnitType.Pixel || width.UnitType == GridViewLengthUnitType.Star;
            if (_syncing || (width.UnitType == Width.UnitType && !(sized && width.Value != Width.Value))) return;
            Sync(WidthProperty, width);
            Owner?.RaiseColumnWidthChanged(this);
        }

        /// <summary>
        /// The DataGrid column; it reports its changes back, such as a width the user dragged. A cell
        /// with a template shows it; one whose binding reads a bool shows a check box (ticked at once,
        /// unless the column is read-only), any other cell text.
        /// </summary>
        internal sealed class ShownColumn : DataGridTextColumn
        {
            internal Action<DependencyProperty> Changed;

            internal DataTemplate CellTemplate;

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) =>
                CellTemplate != null ? Present() : IsBoolean(dataItem) ? CheckBoxCell() : base.GenerateElement(cell, dataItem);

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) =>
                CellTemplate != null ? Present() : IsBoolean(dataItem) ? CheckBoxCell() : base.GenerateEditingElement(cell, dataItem);

            private ContentPresenter Present()
            {
                var presenter = new ContentPresenter { ContentTemplate = CellTemplate };
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding());
                return presenter;
            }

            protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
            {
                base.OnPropertyChanged(e);
                Changed?.Invoke(e.Property);
            }


            private FrameworkElement CheckBoxCell()
            {
                var box = new CheckBox
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    IsEnabled = !IsReadOnly && DataGridOwner?.IsReadOnly != true
                };
                if (Binding != null) BindingOperations.SetBinding(box, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, Binding);
                return box;
            }

            /// <summary>Whether the binding's path, read on the row's item, ends in a bool.</summary>
            private bool IsBoolean(object dataItem)
            {
                if (dataItem == null || !(Binding is Binding binding) || string.IsNullOrEmpty(binding.Path?.Path)) return false;
                var type = dataItem.GetType();
                foreach (var name in binding.Path.Path.Split('.'))
                {
                    var property = TypeDescriptor.GetProperties(type)[name];
                    if (property == null) return false;
                    type = property.PropertyType;
                }

                return type == typeof(bool) || type == typeof(bool?);
            }
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        /// <summary>The binding of each cell to its row.</summary>
        public Binding DataMemberBinding
        {
            get => (Binding)Column.Binding;
            set => Column.Binding = value;
        }
    }

    public class GridViewDeletingEventArgs : CancelEventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
    }

    /// <summary>What a column header shows; it knows its column.</summary>
    public class GridViewHeaderCell : ContentControl
    {
        public GridViewHeaderCell()
        {
            Focusable = false;
        }

        public GridViewColumn DataColumn { get; internal set; }
    }

    public class ColumnWidthChangedEventArgs : EventArgs
    {
        public ColumnWidthChangedEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }

    public class GridViewColumnEventArgs : EventArgs
    {
        public GridViewColumnEventArgs(GridViewColumn column)
        {
            Column = column;
        }

        public GridViewColumn Column { get; }
    }
}
