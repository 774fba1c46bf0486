/*
 * Lays out grid controls on a WPF Grid named Grid, building its row and column definitions from
 * sequences of DimensionProperties and its children from IGridControl items. Each of Columns, Rows
 * and Controls moves a CollectionChanged handler to the new collection when set, and refreshes
 * both then and on every later collection change. Definitions are reused by position and rebound
 * to each dimension. Controls are compared by DataContext: new ones are wrapped in a Border whose
 * grid position is bound to the control's Appearance, and ones no longer listed are taken out.
 * Clicking a control selects every control in its Group and publishes the result through
 * SelectedControls, whose change callback writes IsSelected onto each control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SolveLix.ViewModels.Controls;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.Windows.Converters;

namespace SolveLix.Windows.Controls {
    public partial class GridViewer : UserControl {
        /// <summary>
        ///   Identifies the <see cref="ShowGrid" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowGridProperty = DependencyProperty.Register(
            "ShowGrid", typeof(bool), typeof(GridViewer), new PropertyMetadata(true));

        /// <summary>
        ///   Identifies the <see cref="Columns" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns",
            typeof(IEnumerable<DimensionProperties>),
            typeof(GridViewer),
            new PropertyMetadata(null, ColumnsPropertyChangedCallback));

        /// <summary>
        ///   Identifies the <see cref="Rows" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register(
            "Rows",
            typeof(IEnumerable<DimensionProperties>),
            typeof(GridViewer),
            new PropertyMetadata(null, RowsPropertyChangedCallback));

        /// <summary>
        ///   Identifies the <see cref="Controls" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ControlsProperty = DependencyProperty.Register(
            "Controls",
            typeof(IEnumerable<IGridControl>),
            typeof(GridViewer),
            new PropertyMetadata(null, ControlsPropertyChangedCallback));

        /// <summary>
        ///   Identifies the <see cref="SelectedControls" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedControlsProperty =
            DependencyProperty.Register(
                "SelectedControls",
                typeof(IEnumerable<IGridControl>),
                typeof(GridViewer),
                new PropertyMetadata(null, SelectedControlsPropertyChangedCallback));

        public bool ShowGrid {
            get { return (bool)GetValue(ShowGridProperty); }
            set { SetValue(ShowGridProperty, value); }
        }

        /// <summary>
        ///   Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public IEnumerable<DimensionProperties> Columns {
            get { return (IEnumerable<DimensionProperties>)GetValue(ColumnsProperty); }

            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        ///   Gets the rows.
        /// </summary>
        /// <value>The rows.</value>
        public IEnumerable<DimensionProperties> Rows {
            get { return (IEnumerable<DimensionProperties>)GetValue(RowsProperty); }

            set { SetValue(RowsProperty, value); }
        }

        /// <summary>
        ///   Gets the controls
        /// </summary>
        /// <value>The controls.</value>
        public ICollection<IGridControl> Controls {
            // The getter casts to ICollection<IGridControl>, so a value stored here must implement
            // that interface as well as IEnumerable<IGridControl>.
            get { return (ICollection<IGridControl>)GetValue(ControlsProperty); }
            set { SetValue(ControlsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected controls.
        /// </summary>
        /// <value>The selected controls.</value>
        public IEnumerable<IGridControl> SelectedControls {
            get { return (IEnumerable<IGridControl>)GetValue(SelectedControlsProperty); }
            set { SetValue(SelectedControlsProperty, value); }
        }

        /// <summary>
        /// Brings a row or column definition list to the length of the dimension sequence and binds
        /// each entry to its dimension. A null sequence clears the list. Extra definitions are
        /// removed from the end, and missing ones are appended as new T. For example, five
        /// definitions and three dimensions give two calls to RemoveAt(3), leaving three entries.
        /// Existing entries keep their binding unless a different dimension now sits at their
        /// position.
        /// </summary>
        private static void RefreshDefinitions<T>(
            IEnumerable<DimensionProperties> definitions,
            IList<T> collection,
            DependencyProperty dependencyProperty) where T : DefinitionBase, new() {
            // A single snapshot makes the sequence enumerate only once and allows access by index.
            DimensionProperties[] dimensions = definitions == null ? null : definitions.ToArray();

            if (dimensions == null) {
                collection.Clear();
                return;
            }

            if (collection.Count > dimensions.Length) {
                while (collection.Count > dimensions.Length)
                {
                    collection.RemoveAt(dimensions.Length);
                }
            }

            while (collection.Count < dimensions.Length) {
                collection.Add(new T());
            }

            for (var i = 0; i < dimensions.Length; i++) {
                DimensionProperties dimension = dimensions[i];

                T c = collection[i];

                if (c.DataContext != dimension) {
                    c.DataContext = dimension;

                    // The path Dimension resolves against the definition's DataContext, and the
                    // converter turns it into a GridLength for Width or Height, whichever
                    // dependencyProperty names.
                    var binding =
                        new Binding("Dimension") { Converter = DimensionToGridLengthConverter.Instance };

                    c.SetBinding(dependencyProperty, binding);
                }
            }
        }

        /// <summary>
        /// Detaches the handler from the old collection and attaches it to the new one when either
        /// implements INotifyCollectionChanged; delegate equality lets the -= match the earlier +=.
        /// </summary>
        private static void ConnectToCollection<T>(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e,
            Func<GridViewer, NotifyCollectionChangedEventHandler> getHandler) {
            var viewer = (GridViewer)d;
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
        /// A property change raises no CollectionChanged, so the rebuild runs here after the
        /// handler is rewired.
        /// </summary>
        private static void ColumnsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ConnectToCollection<DimensionProperties>(
                d,
                e,
                viewer => viewer.ColumnsChanged);

            var gridViewer = (GridViewer)d;
            gridViewer.RefreshColumns();
        }

        private static void RowsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ConnectToCollection<DimensionProperties>(
                d,
                e,
                viewer => viewer.RowsChanged);

            var gridViewer = (GridViewer)d;
            gridViewer.RefreshRows();
        }

        private static void ControlsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ConnectToCollection<IGridControl>(
                d,
                e,
                viewer => viewer.ControlsChanged);

            var gridViewer = (GridViewer)d;
            gridViewer.RefreshControls();
        }

        /// <summary>
        /// Treats null as an empty selection, so every control is deselected; otherwise each
        /// control in Controls is marked selected only if the new sequence contains it.
        /// </summary>
        private static void SelectedControlsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var newControls = e.NewValue == null ? new List<IGridControl>() : ((IEnumerable<IGridControl>)e.NewValue).ToList();
            var viewer = (GridViewer)d;
            if (viewer.Controls != null) {
                foreach (IGridControl control in viewer.Controls) {
                    control.IsSelected = newControls.Contains(control);
                }
            }
        }

        private void ColumnsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            RefreshColumns();
        }

        private void RowsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            RefreshRows();
        }

        private void ControlsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            RefreshControls();
        }

        private void RefreshColumns() {
            RefreshDefinitions(Columns, Grid.ColumnDefinitions, ColumnDefinition.WidthProperty);
        }

        private void RefreshRows() {
            RefreshDefinitions(Rows, Grid.RowDefinitions, RowDefinition.HeightProperty);
        }

        /// <summary>
        /// Compares the desired controls with the Grid's current children by DataContext, adds
        /// elements for controls that are missing and removes elements whose control has left the
        /// list.
        /// </summary>
        private void RefreshControls() {
            List<IGridControl> controls = (Controls ??
                                           new IGridControl[] { }).ToList();

            // Only logical children whose DataContext is an IGridControl count, so other Grid
            // children are left alone; the Borders created below carry their control as
            // DataContext and are found here on later refreshes.
            FrameworkElement[] existedElements =
                    LogicalTreeHelper.GetChildren(Grid).OfType<FrameworkElement>()
                        .Where(e => e.DataContext is IGridControl)
                        .ToArray();

            List<IGridControl> existed = existedElements.Select(o => o.DataContext).Cast<IGridControl>().ToList();

            foreach (IGridControl control in controls.Where(control => !existed.Contains(control))) {
                var frameworkElement = (FrameworkElement)control.CreateControl();
                // The click handler reads the sender's DataContext, which the element inherits
                // from its Border unless CreateControl gave it one of its own.
                frameworkElement.PreviewMouseLeftButtonUp += Element_MouseLeftButtonUp;

                var border = new Border {
                    Child = frameworkElement,
                    DataContext = control
                };

                // Grid placement comes from bindings to the control's Appearance values, so
                // changes to row, column or span move the Border without another refresh.
                border.SetBinding(
                    Grid.ColumnProperty,
                    new Binding("Appearance.Column"));
                border.SetBinding(
                    Grid.ColumnSpanProperty,
                    new Binding("Appearance.ColumnSpan"));
                border.SetBinding(
                    Grid.RowProperty,
                    new Binding("Appearance.Row"));
                border.SetBinding(
                    Grid.RowSpanProperty,
                    new Binding("Appearance.RowSpan"));

                Grid.Children.Add(border);
            }

            var changed = false;
            foreach (FrameworkElement element in


                existedElements.Where(element => !controls.Contains(element.DataContext))) {
                Grid.Children.Remove(element);
                element.PreviewMouseLeftButtonUp -= Element_MouseLeftButtonUp;

                var control = (IGridControl)element.DataContext;

                if (Controls != null) {
                    Controls.Remove(control);
                }

                // Records whether any removed control was selected, so the selection is
                // republished only when it has actually shrunk.
                changed |= control.IsSelected;
            }

            if (changed && Controls != null) {
                // Assigning a new array runs SelectedControlsPropertyChangedCallback, which
                // reapplies IsSelected from the remaining selected controls.
                SelectedControls = (from c in Controls
                                    where c.IsSelected
                                    select c).ToArray();
            }
        }

        /// <summary>
        /// Selects every control whose Group equals the clicked control's Group and deselects the
        /// rest. For example, with groups A, A, B, clicking the first control selects the first
        /// two. The new list is then published through SelectedControls, whose callback sets the
        /// same flags again.
        /// </summary>
        private void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            var control = (IGridControl)((FrameworkElement)sender).DataContext;

            var selectedControls = new List<IGridControl>();

            foreach (IGridControl c in Controls)
            {
                c.IsSelected = c.Group == control.Group;
                if (c.IsSelected)
                {
                    selectedControls.Add(c);
                }
            }

            SelectedControls = selectedControls;
        }

        public GridViewer() {
            InitializeComponent();
        }
    }
}
