/*
 * A two-pane WPF user control with a splitter, whose layout is driven by four dependency
 * properties. Orientation moves Panel1, Splitter and Panel2 between the rows and columns of
 * GridPanel. PanelsRatio writes star sizes into both the outer rows and the outer columns, so one
 * ratio works for either orientation. CollapsingPanel sets the splitter's expand direction, and
 * IsCollapsed is kept in step with the splitter in both directions. When the user releases the
 * mouse on the splitter, the current star sizes are read back into PanelsRatio, which then runs
 * its own change callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.Windows.Controls.GridExtensions;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen
{
    /// <summary>
    /// Interaction logic for SplitContainerView.xaml
    /// </summary>
    public partial class SplitContainerView {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(SplitContainerOrientation), typeof(SplitContainerView),
                new PropertyMetadata(SplitContainerOrientation.Horizontal, OrientationChangedCallback));

        public static readonly DependencyProperty PanelsRatioProperty =
            DependencyProperty.Register("PanelsRatio", typeof(double), typeof(SplitContainerView), 
                new PropertyMetadata(0.5, PanelsRatioChangedCallback));

        public static readonly DependencyProperty CollapsingPanelProperty =
            DependencyProperty.Register("CollapsingPanel", typeof(SplitContainerPanel), typeof(SplitContainerView),
                new PropertyMetadata(SplitContainerPanel.Panel1, CollapsingPanel_ChangedCallback));

        public static readonly DependencyProperty IsCollapsedProperty =
            DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(SplitContainerView),
                new PropertyMetadata(false, IsCollapsedChangedCallback));

        private static void IsCollapsedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Skips the write-back when the value is unchanged. Splitter_Toggled sets IsCollapsed
            // from the splitter, so this keeps the splitter from being given the state it already
            // has.
            if (Equals(e.NewValue, e.OldValue))
                return;
            ((SplitContainerView)d).Splitter.IsCollapsed = (bool)e.NewValue;
        }

        private static void OrientationChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var elem = (SplitContainerView) d;
            var newPanel1 = elem.Panel1;
            var newSplitter = elem.Splitter;
            var newPanel2 = elem.Panel2;
            // Horizontal stacks the panels in rows 0 and 2, each spanning all three columns, with
            // the splitter in row 1. Vertical mirrors this across columns. Panel1's own Row and
            // Column are never set here; only its spans change.
            switch ((SplitContainerOrientation)e.NewValue)
            {
                case SplitContainerOrientation.Horizontal:
                    newPanel1.SetValue(Grid.RowSpanProperty, 1);
                    newPanel1.SetValue(Grid.ColumnSpanProperty, 3);
                    newSplitter.SetValue(Grid.RowProperty, 1);
                    newSplitter.SetValue(Grid.ColumnProperty, 0);
                    newSplitter.SetValue(Grid.RowSpanProperty, 1);
                    newSplitter.SetValue(Grid.ColumnSpanProperty, 3);
                    newSplitter.VerticalAlignment = VerticalAlignment.Center;
                    newSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                    newSplitter.ClearValue(WidthProperty);
                    // The splitter gets a fixed thickness of 6 across the split, and its other
                    // dimension is cleared so Stretch can fill it. The Vertical case swaps Width
                    // and Height.
                    newSplitter.Height = 6;
                    newPanel2.SetValue(Grid.RowProperty, 2);
                    newPanel2.SetValue(Grid.ColumnProperty, 0);
                    newPanel2.SetValue(Grid.RowSpanProperty, 1);
                    newPanel2.SetValue(Grid.ColumnSpanProperty, 3);
                    break;
                case SplitContainerOrientation.Vertical:
                    newPanel1.SetValue(Grid.RowSpanProperty, 3);
                    newPanel1.SetValue(Grid.ColumnSpanProperty, 1);
                    newSplitter.SetValue(Grid.RowProperty, 0);
                    newSplitter.SetValue(Grid.ColumnProperty, 1);
                    newSplitter.SetValue(Grid.RowSpanProperty, 3);
                    newSplitter.SetValue(Grid.ColumnSpanProperty, 1);
                    newSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                    newSplitter.HorizontalAlignment = HorizontalAlignment.Center;
                    newSplitter.Width = 6;
                    newSplitter.ClearValue(HeightProperty);
                    newPanel2.SetValue(Grid.RowProperty, 0);
                    newPanel2.SetValue(Grid.ColumnProperty, 2);
                    newPanel2.SetValue(Grid.RowSpanProperty, 3);
                    newPanel2.SetValue(Grid.ColumnSpanProperty, 1);
                    break;
                default:
                    // Any value outside the two named orientations throws.
                    throw new ArgumentOutOfRangeException();
            } 
        }

        private static void PanelsRatioChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var views = (SplitContainerView)d;
            var newPanelsRatio = e.NewValue as double? ?? 1.0;
            views.GridPanel.BeginInit();
            // With a ratio of 0.3, row 0 and column 0 get 0.3* and row 2 and column 2 get 0.7*, so
            // Panel1 takes 30% of the space. Both axes are always written, so a later orientation
            // change needs no new sizes.
            views.GridPanel.RowDefinitions[0].Height = new GridLength(newPanelsRatio, GridUnitType.Star);
            views.GridPanel.RowDefinitions[2].Height = new GridLength(1.0 - newPanelsRatio, GridUnitType.Star);
            views.GridPanel.ColumnDefinitions[0].Width = new GridLength(newPanelsRatio, GridUnitType.Star);
            views.GridPanel.ColumnDefinitions[2].Width = new GridLength(1.0 - newPanelsRatio, GridUnitType.Star);
            views.GridPanel.EndInit();
        }

        private static void CollapsingPanel_ChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (SplitContainerView)d;
            // Panel1 maps to Up, Panel2 to Down and None to Left. Any other value throws.
            switch ((SplitContainerPanel) e.NewValue)
            {
                case SplitContainerPanel.Panel1:
                    view.Splitter.Direction = GridExpanderDirection.Up;
                    break;
                case SplitContainerPanel.Panel2:
                    view.Splitter.Direction = GridExpanderDirection.Down;
                    break;
                case SplitContainerPanel.None:
                    view.Splitter.Direction = GridExpanderDirection.Left;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public SplitContainerView()
        {
            InitializeComponent();
            // These handlers are the only path from splitter actions back into IsCollapsed and
            // PanelsRatio.
            Splitter.PreviewMouseUp += Splitter_PreviewMouseUp;
            Splitter.Toggled += Splitter_Toggled;
        }

        public SplitContainerOrientation Orientation
        {
            get { return (SplitContainerOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double PanelsRatio
        {
            get { return (double)GetValue(PanelsRatioProperty); }
            set { SetValue(PanelsRatioProperty, value); }
        }

        public SplitContainerPanel CollapsingPanel
        {
            get { return (SplitContainerPanel)GetValue(CollapsingPanelProperty); }
            set { SetValue(CollapsingPanelProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        private void Splitter_Toggled(object sender, EventArgs e) {
            // Copies the splitter's state into the property. IsCollapsedChangedCallback then finds
            // the splitter already matching.
            IsCollapsed = Splitter.IsCollapsed;
        }

        private void Splitter_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            // No ratio is read while collapsed, so PanelsRatio keeps the value it had before the
            // collapse.
            if (Splitter.IsCollapsed)
            {
                return;
            }
            double panel1Stars, panel2Stars;
            if (Orientation == SplitContainerOrientation.Horizontal) {
                // Only the rows are read in Horizontal and only the columns otherwise, since those
                // are the sizes the splitter's drag changes in that orientation.
                panel1Stars = GridPanel.RowDefinitions[0].Height.Value;
                panel2Stars = GridPanel.RowDefinitions[2].Height.Value;
            } else {
                panel1Stars = GridPanel.ColumnDefinitions[0].Width.Value;
                panel2Stars = GridPanel.ColumnDefinitions[2].Width.Value;
            }
            // Normalises whatever star values the drag left behind. For example, 0.6* and 0.9*
            // give 0.6 / 1.5 = 0.4, and setting PanelsRatio then rewrites both axes as 0.4* and
            // 0.6*.
            var newRatio = panel1Stars / (panel1Stars + panel2Stars);
            PanelsRatio = newRatio;
        }
    }
}
