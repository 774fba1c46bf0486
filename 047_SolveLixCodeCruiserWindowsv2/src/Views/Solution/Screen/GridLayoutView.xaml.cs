/*
 * Lays out screen items in a WPF Grid whose columns, rows and children come from three bindable
 * collections. Each property callback hooks the new collection's change events through
 * ConnectToCollection, then updates the Grid at once. Column and row changes rebuild the matching
 * definitions. Child changes add, remove or clear ContentControls, each bound to its view model's
 * Grid position, with new controls placed before the first GridSplitter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.Windows;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
  public partial class GridLayoutView : UserControl
  {
    #region Public Properties
    /// <summary>
    /// Columns and Rows hold dimension view models; assigning either one rebuilds the matching Grid
    /// definitions.
    /// </summary>
    public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(IEnumerable<DimensionProperties>), typeof(GridLayoutView),
        new PropertyMetadata(null, ColumnsPropertyChangedCallback));
    public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(IEnumerable<DimensionProperties>), typeof(GridLayoutView),
        new PropertyMetadata(null, RowsPropertyChangedCallback));
    /// <summary>
    /// Only items that are also IScreenItemViewModel get a control in the Grid.
    /// </summary>
    public static readonly DependencyProperty ChildrenProperty = DependencyProperty.Register("Children", typeof(ObservableCollection<ITreeItemViewModel>), typeof(GridLayoutView),
        new PropertyMetadata(null, ChildrenPropertyChangedCallback));

    /// <summary>
    /// Passes ColumnsChanged as the handler for the collection, then refreshes right away so an
    /// already filled collection shows without waiting for a change event.
    /// </summary>
    private static void ColumnsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      d.ConnectToCollection<GridLayoutView, DimensionProperties>(e, viewer => viewer.ColumnsChanged);
      ((GridLayoutView)d).RefreshColumns();
    }

    private static void RowsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      d.ConnectToCollection<GridLayoutView, DimensionProperties>(e, viewer => viewer.RowsChanged);
      ((GridLayoutView)d).RefreshRows();
    }

    private static void ChildrenPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      d.ConnectToCollection<GridLayoutView, ITreeItemViewModel>(e, viewer => viewer.ChildrenChanged);
      // The items already in the new collection get their controls too (a screen opens with its layout built).
      var view = (GridLayoutView)d;
      // Reset first clears every Grid child, so controls left from the previous collection are
      // gone before the new items arrive.
      view.ChildrenChanged(view, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
      // A null or empty new value stops after the clear; otherwise the whole list goes through the
      // Add branch as one batch.
      if (e.NewValue is IList items && items.Count > 0)
      {
        view.ChildrenChanged(view, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items));
      }
    }

    public GridLayoutView()
    {
      InitializeComponent();
    }

    public IEnumerable<DimensionProperties> Columns
    {
      get { return (IEnumerable<DimensionProperties>)GetValue(ColumnsProperty); }
      set { SetValue(ColumnsProperty, value); }
    }

    public IEnumerable<DimensionProperties> Rows
    {
      get { return (IEnumerable<DimensionProperties>)GetValue(RowsProperty); }
      set { SetValue(RowsProperty, value); }
    }

    public ObservableCollection<ITreeItemViewModel> Children
    {
      get { return (ObservableCollection<ITreeItemViewModel>)GetValue(ChildrenProperty); }
      set { SetValue(ChildrenProperty, value); }
    }

    #endregion

    #region Class Support Methods
    private void ColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      RefreshColumns();
    }

    private void RowsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      RefreshRows();
    }

    /// <summary>
    /// Keeps Grid.Children in step with the Children collection; Replace and Move throw
    /// NotSupportedException, and any other action throws ArgumentOutOfRangeException.
    /// </summary>
    private void ChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          foreach (IScreenItemViewModel viewModel in e.NewItems.OfType<IScreenItemViewModel>())
          {
            ContentControl control = new ContentControl { Content = viewModel };
            FillBindings(control, viewModel);

            // Inserting before the first splitter keeps splitters later in the child list, so they
            // draw over the content; with [A, B, S1, S2] the index is 2, giving [A, B, C, S1, S2].
            int index = Grid.Children.IndexOf(Grid.Children.OfType<GridSplitter>().FirstOrDefault());
            // A negative index means no splitter position was found, so the control goes at the
            // end.
            if (index < 0)
            {
              Grid.Children.Add(control);
            }
            else
            {
              Grid.Children.Insert(index, control);
            }
          }
          break;
        case NotifyCollectionChangedAction.Remove:
          List<IScreenItemViewModel> oldScreenItems = e.OldItems.OfType<IScreenItemViewModel>().ToList();

          for (int i = 0; i < Grid.Children.Count; i++)
          {
            FrameworkElement control = (FrameworkElement)Grid.Children[i];
            // Matching is by DataContext, which FillBindings set to the view model.
            if (oldScreenItems.Contains((IScreenItemViewModel)control.DataContext))
            {
              // Decrementing after RemoveAt re-checks slot i, which now holds the next child;
              // removing at 1 from [A, X, Y] moves Y to 1, and the loop visits 1 again.
              Grid.Children.RemoveAt(i--);
            }
          }
          break;
        case NotifyCollectionChangedAction.Reset:
          Grid.Children.Clear();
          break;
        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          throw new NotSupportedException();
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// With the view model as DataContext, these relative paths read position and span from the
    /// Content of its first attached property, so changes there move the control.
    /// </summary>
    private static void FillBindings(FrameworkElement control, IScreenItemViewModel item)
    {
      control.DataContext = item;
      control.SetBinding(Grid.ColumnProperty, new Binding("AttachedProperties[0].Content.Column"));
      control.SetBinding(Grid.RowProperty, new Binding("AttachedProperties[0].Content.Row"));
      control.SetBinding(Grid.ColumnSpanProperty, new Binding("AttachedProperties[0].Content.ColumnSpan"));
      control.SetBinding(Grid.RowSpanProperty, new Binding("AttachedProperties[0].Content.RowSpan"));
    }

    private void RefreshColumns()
    {
      // Rows use the same helper, given the row definitions and HeightProperty instead.
      Columns.RefreshDefinitions(Grid.ColumnDefinitions, ColumnDefinition.WidthProperty);
    }

    private void RefreshRows()
    {
      Rows.RefreshDefinitions(Grid.RowDefinitions, RowDefinition.HeightProperty);
    }
    #endregion
  }
}
