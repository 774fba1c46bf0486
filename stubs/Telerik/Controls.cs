// Stand-in for Telerik UI for WPF (not served on NuGet): buttons, combo boxes, colour picker,
// tree view and the VisualStudio2013 palette, on WPF's own controls.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// RadButton adds nothing to WPF's Button in this stub, whereas Telerik's RadButton adds its
    /// own properties such as CornerRadius.
    /// </summary>
    public class RadButton : Button
    {
    }

    /// <summary>
    /// A toggle button that shows DropDownContent in a popup below itself while checked. The popup
    /// is a logical child, so the content inherits DataContext and finds names and resources here.
    /// </summary>
    public class RadDropDownButton : ToggleButton
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(RadDropDownButton),
            new PropertyMetadata(null, (d, e) => ((RadDropDownButton)d)._presenter.Content = e.NewValue));

        private readonly ContentPresenter _presenter = new ContentPresenter();
        private readonly Popup _popup;

        public RadDropDownButton()
        {
            _popup = new Popup
            {
                PlacementTarget = this,
                StaysOpen = false,
                Child = new Border
                {
                    Background = SystemColors.WindowBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = _presenter
                }
            };
            AddLogicalChild(_popup);
            // While open, a click on the button only closes the popup instead of reopening it.
            _popup.Opened += (s, e) => IsHitTestVisible = false;
            _popup.Closed += (s, e) =>
            {
                IsHitTestVisible = true;
                IsChecked = false;
                DropDownClosed?.Invoke(this, new RoutedEventArgs());
            };
        }

        /// <summary>
        /// Telerik's RadDropDownButton also has an IsOpen property; this stub has none, so the
        /// popup opens and closes only through IsChecked, and closing the popup clears IsChecked.
        /// </summary>
        public event RoutedEventHandler DropDownOpening;

        public event RoutedEventHandler DropDownClosed;

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new ArrayList { _popup };
                for (var e = base.LogicalChildren; e != null && e.MoveNext();) children.Add(e.Current);
                return children.GetEnumerator();
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            DropDownOpening?.Invoke(this, new RoutedEventArgs());
            _popup.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            _popup.IsOpen = false;
        }
    }

    /// <summary>A combo box that can show a small button clearing its selection.</summary>
    public class RadComboBox : ComboBox
    {
        public static readonly DependencyProperty ClearSelectionButtonVisibilityProperty = DependencyProperty.Register(
            nameof(ClearSelectionButtonVisibility), typeof(Visibility), typeof(RadComboBox),
            new PropertyMetadata(Visibility.Collapsed, (d, e) => ((RadComboBox)d).UpdateClearButton()));

        private Button _clearButton;

        public Visibility ClearSelectionButtonVisibility
        {
            get => (Visibility)GetValue(ClearSelectionButtonVisibilityProperty);
            set => SetValue(ClearSelectionButtonVisibilityProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The button goes into the template's root panel, right-aligned beside the drop-down arrow.
            if (VisualTreeHelper.GetChildrenCount(this) == 0 || !(VisualTreeHelper.GetChild(this, 0) is Panel root)) return;
            _clearButton = new Button
            {
                Content = "×",
                Focusable = false,
                Padding = new Thickness(3, 0, 3, 0),
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Right
            };
            _clearButton.Click += (s, e) => SetCurrentValue(SelectedItemProperty, null);
            root.Children.Add(_clearButton);
            UpdateClearButton();
        }

        private void UpdateClearButton()
        {
            if (_clearButton != null) _clearButton.Visibility = ClearSelectionButtonVisibility;
        }
    }

    /// <summary>
    /// Picks a colour from the automatic colour and the named colours; SelectedColor follows the
    /// choice both ways.
    /// </summary>
    public class RadColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(RadColorPicker),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadColorPicker)d).ShowColor()));

        public static readonly DependencyProperty AutomaticColorProperty = DependencyProperty.Register(
            nameof(AutomaticColor), typeof(Color), typeof(RadColorPicker),
            new PropertyMetadata(Colors.Black, (d, e) => ((RadColorPicker)d).FillItems()));

        /// <summary>
        /// Telerik's RadColorPicker drops down a grid of palette swatches; this stub is a plain
        /// combo box listing the automatic colour, each colour of Colors, and the selected colour
        /// when it is not already among them.
        /// </summary>
        public RadColorPicker()
        {
            var swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(WidthProperty, 16.0);
            swatch.SetValue(HeightProperty, 12.0);
            swatch.SetBinding(Shape.FillProperty, new Binding());
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            name.SetBinding(TextBlock.TextProperty, new Binding(nameof(SolidColorBrush.Color)));
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            row.AppendChild(swatch);
            row.AppendChild(name);
            ItemTemplate = new DataTemplate { VisualTree = row };
            FillItems();
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public Color AutomaticColor
        {
            get => (Color)GetValue(AutomaticColorProperty);
            set => SetValue(AutomaticColorProperty, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is SolidColorBrush brush) SetCurrentValue(SelectedColorProperty, brush.Color);
        }

        private void FillItems()
        {
            Items.Clear();
            Items.Add(new SolidColorBrush(AutomaticColor));
            foreach (var property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Items.Add(new SolidColorBrush((Color)property.GetValue(null)));
            }

            ShowColor();
        }

        private void ShowColor()
        {
            var color = SelectedColor;
            var item = Items.OfType<SolidColorBrush>().FirstOrDefault(b => b.Color == color);
            if (item == null) Items.Add(item = new SolidColorBrush(color));
            SelectedItem = item;
        }
    }

    /// <summary>A tree whose items are RadTreeViewItems and whose SelectedItem can be set.</summary>
    public class RadTreeView : TreeView
    {
        public new object SelectedItem
        {
            get => base.SelectedItem;
            set => Select(this, value);
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;

        /// <summary>Selects the shown item that is (or holds) value.</summary>
        private static bool Select(ItemsControl parent, object value)
        {
            foreach (var item in parent.Items)
            {
                if (!(parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)) continue;
                if (Equals(item, value) || Equals(container.DataContext, value))
                {
                    container.IsSelected = true;
                    return true;
                }

                if (Select(container, value)) return true;
            }

            return false;
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;
    }

    /// <summary>
    /// The font and colours of the VisualStudio2013 theme (whose dictionaries bind to Palette);
    /// LoadPreset switches the colours to a variation.
    /// </summary>
    public class VisualStudio2013Palette
    {
        public enum ColorVariation
        {
            Light,
            Blue,
            Dark
        }

        public static VisualStudio2013Palette Palette { get; } = new VisualStudio2013Palette();

        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");

        public Brush Background { get; private set; } = Brushes.WhiteSmoke;

        public Brush Foreground { get; private set; } = Brushes.Black;

        /// <summary>
        /// Telerik's palette holds many named colours, such as AccentColor and MainColor, that
        /// LoadPreset sets; this stub changes only Background and Foreground.
        /// </summary>
        public static void LoadPreset(ColorVariation variation)
        {
            Palette.Background = new SolidColorBrush(variation == ColorVariation.Dark ? Color.FromRgb(0x2D, 0x2D, 0x30)
                : variation == ColorVariation.Blue ? Color.FromRgb(0xD6, 0xDB, 0xE9) : Color.FromRgb(0xF5, 0xF5, 0xF5));
            Palette.Foreground = variation == ColorVariation.Dark ? Brushes.WhiteSmoke : Brushes.Black;
        }
    }
}

namespace Telerik.Windows.Controls.Input
{
    public enum ValueFormat
    {
        Numeric,
        Currency,
        Percent
    }

    /// <summary>
    /// A text box showing Value in ValueFormat (digits from NumberFormatInfo, then CustomUnit).
    /// Typed text is read back into Value on Enter or when focus leaves; Up/Down and the mouse
    /// wheel step by SmallChange. Values stay within Minimum..Maximum.
    /// </summary>
    public class RadNumericUpDown : TextBox
    {
        /// <summary>
        /// Telerik's RadNumericUpDown shows up and down buttons beside its text; this stub has
        /// none, so only the Up and Down keys and the mouse wheel step the value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnChanged));

        public static readonly DependencyProperty ValueFormatProperty = Register(nameof(ValueFormat), typeof(ValueFormat), ValueFormat.Numeric);
        public static readonly DependencyProperty MinimumProperty = Register(nameof(Minimum), typeof(double), double.MinValue);
        public static readonly DependencyProperty MaximumProperty = Register(nameof(Maximum), typeof(double), double.MaxValue);
        public static readonly DependencyProperty SmallChangeProperty = Register(nameof(SmallChange), typeof(double), 1.0);
        public static readonly DependencyProperty NumberFormatInfoProperty = Register(nameof(NumberFormatInfo), typeof(System.Globalization.NumberFormatInfo), null);
        public static readonly DependencyProperty CustomUnitProperty = Register(nameof(CustomUnit), typeof(string), null);

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        public ValueFormat ValueFormat { get => (ValueFormat)GetValue(ValueFormatProperty); set => SetValue(ValueFormatProperty, value); }

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }

        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }

        public double SmallChange { get => (double)GetValue(SmallChangeProperty); set => SetValue(SmallChangeProperty, value); }

        public System.Globalization.NumberFormatInfo NumberFormatInfo
        {
            get => (System.Globalization.NumberFormatInfo)GetValue(NumberFormatInfoProperty);
            set => SetValue(NumberFormatInfoProperty, value);
        }

        public string CustomUnit { get => (string)GetValue(CustomUnitProperty); set => SetValue(CustomUnitProperty, value); }

        private System.Globalization.NumberFormatInfo Format => NumberFormatInfo ?? System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

        private static DependencyProperty Register(string name, Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(RadNumericUpDown), new PropertyMetadata(defaultValue, OnChanged));

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((RadNumericUpDown)d).ShowValue();

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            Commit();
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            switch (e.Key)
            {
                case System.Windows.Input.Key.Enter: Commit(); break;
                case System.Windows.Input.Key.Up: Step(1); e.Handled = true; break;
                case System.Windows.Input.Key.Down: Step(-1); e.Handled = true; break;
            }
        }

        protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IsKeyboardFocusWithin || IsReadOnly) return;
            Step(Math.Sign(e.Delta));
            e.Handled = true;
        }

        private void Step(int direction)
        {
            if (IsReadOnly) return;
            Commit();
            SetCurrentValue(ValueProperty, Math.Min(Maximum, Math.Max(Minimum, (Value ?? 0) + direction * SmallChange)));
        }

        private void Commit()
        {
            var percent = ValueFormat == ValueFormat.Percent;
            var text = Text;
            if (!string.IsNullOrEmpty(CustomUnit)) text = text.Replace(CustomUnit, string.Empty);
            if (percent) text = text.Replace(Format.PercentSymbol, string.Empty);
            if (string.IsNullOrWhiteSpace(text))
            {
                SetCurrentValue(ValueProperty, null);
            }
            else if (double.TryParse(text, System.Globalization.NumberStyles.Any, Format, out var value))
            {
                SetCurrentValue(ValueProperty, Math.Min(Maximum, Math.Max(Minimum, percent ? value / 100 : value)));
            }

            ShowValue();
        }

        private void ShowValue()
        {
            var format = ValueFormat == ValueFormat.Currency ? "C" : ValueFormat == ValueFormat.Percent ? "P" : "N";
            Text = Value is double value
                ? value.ToString(format, Format) + (string.IsNullOrEmpty(CustomUnit) ? string.Empty : " " + CustomUnit)
                : string.Empty;
        }
    }
}
