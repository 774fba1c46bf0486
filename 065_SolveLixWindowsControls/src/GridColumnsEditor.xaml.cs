/*
 * Keeps a Telerik grid's columns in step with a bound observable collection of tree-item view
 * models, with each grid column's DataContext set to its view model. Setting Columns moves the
 * change handler from the old collection to the new one and rebuilds the columns. Later collection
 * changes either rebuild the columns or re-sequence their display indexes. A rebuild drops columns
 * whose view model has left the collection, adds a bound GridViewDataColumn for each new view
 * model, then orders the columns as the collection is ordered. User width changes and
 * drag-reorders flow back into the view models and into the collection order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.Controls;
using SolveLix.ViewModels.TreeView;
using SolveLix.Windows.Converters;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace SolveLix.Windows.Controls {
    public partial class GridColumnsEditor : UserControl {
        /// <summary>
        ///   Identifies the <see cref="Columns" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns",
            typeof(IAdvObservableCollection<ITreeItemViewModel>),
            typeof(GridColumnsEditor),
            (new PropertyMetadata(null, ColumnsPropertyChangedCallback)));

        /// <summary>
        ///   Identifies the <see cref="SampleData" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SampleDataProperty =
            DependencyProperty.Register(
                "SampleData",
                typeof(IEnumerable),
                typeof(GridColumnsEditor),
                (new PropertyMetadata(null)));

        /// <summary>
        ///   Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public IAdvObservableCollection<ITreeItemViewModel> Columns {
            get { return (IAdvObservableCollection<ITreeItemViewModel>)GetValue(ColumnsProperty); }

            set { SetValue(ColumnsProperty, value); }
        }

        public IEnumerable SampleData {
            get { return (IEnumerable)GetValue(SampleDataProperty); }

            set { SetValue(SampleDataProperty, value); }
        }

        /// <summary>
        /// Detaches the handler from the old value and attaches it to the new one, each only if it
        /// implements INotifyCollectionChanged. The handler is fetched per instance through
        /// getHandler because the callback is static. Delegates over the same method and target
        /// compare equal, so the -= removes the delegate added earlier.
        /// </summary>
        private static void ConnectToCollection<T>(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e,
            Func<GridColumnsEditor, NotifyCollectionChangedEventHandler> getHandler) {
            var viewer = (GridColumnsEditor)d;
            NotifyCollectionChangedEventHandler handler = getHandler(viewer);

            var oldCollection = e.OldValue as IEnumerable<T>;
            var newCollection = e.NewValue as IEnumerable<T>;

            var oldNotifyCollection = oldCollection as INotifyCollectionChanged;
            if (oldNotifyCollection != null) {
                oldNotifyCollection.CollectionChanged -= handler;
            }

            var notifyCollection = newCollection as INotifyCollectionChanged;
            if (notifyCollection != null) {
                notifyCollection.CollectionChanged += handler;
            }
        }

        /// <summary>
        /// Replacing the whole collection raises no CollectionChanged, so the rebuild is called
        /// here directly after rewiring.
        /// </summary>
        private static void ColumnsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ConnectToCollection<ITreeItemViewModel>(
                d,
                e,
                viewer => viewer.ColumnsChanged);

            var editor = (GridColumnsEditor)d;
            editor.RefreshColumns();
        }

        /// <summary>
        /// Add, Remove, Replace and Reset rebuild the column set, while Move re-sequences display
        /// indexes; any other action value throws.
        /// </summary>
        private void ColumnsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    RefreshColumns();
                    break;
                case NotifyCollectionChangedAction.Move:
                    RefreshSortingIndexes();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            RefreshColumns();
        }

        public GridColumnsEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// Updates the columns incrementally rather than clearing them, so existing grid columns
        /// keep their runtime state; a null Columns empties the grid.
        /// </summary>
        private void RefreshColumns() {
            if (Columns == null) {
                GridView.Columns.Clear();
                return;
            }

            // The list is materialized before removal so that GridView.Columns is not changed
            // while it is being enumerated.
            var columnsToRemove =
                GridView.Columns.Cast<GridViewColumn>().Where(vc => !Columns.Contains(vc.DataContext)).ToList();

            GridView.Columns.RemoveItems(columnsToRemove);

            // Only view models that no grid column already carries as its DataContext get a new
            // column; ToList fixes the set before columns are added inside the loop.
            foreach (ITreeItemViewModel column in Columns.Where(
                c => GridView.Columns.Cast<GridViewColumn>().All(vc => !vc.DataContext.Equals(c))).ToList()) {
                // DataMemberBinding uses the view model's Properties.Name as the path into each
                // row item, while the bindings below resolve against the column's DataContext, the
                // view model itself.
                var gridViewColumn = new GridViewDataColumn
                {
                    DataContext = column,
                    IsReorderable = true,
                    DataMemberBinding = new Binding(column.Properties.Name) { Mode = BindingMode.OneWay },
                };

                gridViewColumn.SetBinding(
                    GridViewColumn.WidthProperty,
                    new Binding("Properties.BindingWidth") { Mode = BindingMode.OneWay });
                gridViewColumn.SetBinding(
                    GridViewColumn.IsVisibleProperty,
                    new Binding("Properties.Visible") { Mode = BindingMode.TwoWay });
                gridViewColumn.SetBinding(
                    GridViewColumn.HeaderProperty,
                    new Binding("Properties.DisplayName"));
                gridViewColumn.SetBinding(
                    GridViewColumn.IsSortableProperty,
                    new Binding("Properties.Sortable") { Mode = BindingMode.TwoWay });
                // The converter translates between the view model's sorting value and Telerik's
                // SortingState in both directions.
                gridViewColumn.SetBinding(
                    GridViewColumn.SortingStateProperty,
                    new Binding("Properties.Sorting") {
                        Mode = BindingMode.TwoWay,
                        Converter = SortingToSortingStateConverter.Instance
                    });

                GridView.Columns.Add(gridViewColumn);
            }

            // New columns are appended at the end, so display order must be reapplied afterwards.
            RefreshSortingIndexes();
        }

        /// <summary>
        /// Join keeps the order of the outer sequence, Columns, so grid columns are visited in
        /// collection order and given indexes 0, 1, 2 and so on. For example, a collection [A, B,
        /// C] whose grid columns were added as C, A, B gives A index 0, B index 1 and C index 2.
        /// Only differing indexes are assigned.
        /// </summary>
        private void RefreshSortingIndexes() {
            var displayIndex = 0;
            foreach (GridViewColumn gridViewColumn in Columns
                .Join(
                GridView.Columns.Cast<GridViewColumn>(), c => c, vc => vc.DataContext, (_, vc) => vc)) {
                if (gridViewColumn.DisplayIndex != displayIndex) {
                    gridViewColumn.DisplayIndex = displayIndex;
                }

                displayIndex++;
            }
        }

        /// <summary>
        /// Copies the user's resize back to the view model, recording whether the width is now Auto
        /// along with its numeric value.
        /// </summary>
        private void GridView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
            var column = (IColumnsEditorColumn)e.Column.DataContext;
            column.Properties.AutoSize = e.Column.Width.IsAuto;
            column.Properties.Width = e.Column.Width.Value;
        }

        /// <summary>
        /// Moves the view model from its current collection position to the column's new display
        /// index, so the collection order follows the grid; the DataContext must implement both
        /// IColumnsEditorColumn and ITreeItemViewModel.
        /// </summary>
        private void GridView_OnColumnReordered(object sender, GridViewColumnEventArgs e) {
            var column = (IColumnsEditorColumn)e.Column.DataContext;
            int currentIndex = Columns.IndexOf((ITreeItemViewModel)column);
            Columns.Move(currentIndex, e.Column.DisplayIndex);
        }
    }
}
