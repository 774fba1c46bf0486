// Stand-in for Telerik UI for WPF (not served on NuGet): RadDataFilter, an editor of filter
// conditions, and the Telerik.Windows.Data filter descriptors it edits. Operators are 015's
// FilterOperator / FilterCompositionLogicalOperator, the values 047's DataFilter stores.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using Telerik.Windows.Controls.Data.DataFilter;
using Telerik.Windows.Data;
using Operator = SolveLix.CodeCruiser.Data.Contracts.Expressions.FilterOperator;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Edits FilterDescriptors: per level an And/Or choice and buttons adding a condition or a
    /// group; per condition a field (from ItemPropertyDefinitions), an operator and a value editor
    /// (from EditorTemplateSelector, else a text box or check box bound to Value); nested groups for
    /// composite descriptors. A descriptor added anywhere takes the type of the field it names.
    /// </summary>
    public class RadDataFilter : ContentControl
    {
        private static readonly Operator[] Comparisons =
        {
            Operator.IsEqualTo, Operator.IsNotEqualTo, Operator.IsLessThan,
            Operator.IsLessThanOrEqualTo, Operator.IsGreaterThan, Operator.IsGreaterThanOrEqualTo
        };

        private bool _rebuildPending;

        public RadDataFilter()
        {
            FilterDescriptors = new FilterDescriptorCollection { Preparing = Prepare };
            FilterDescriptors.CollectionChanged += (s, e) => Invalidate();
            ItemPropertyDefinitions.CollectionChanged += (s, e) => Invalidate();
        }

        public FilterDescriptorCollection FilterDescriptors { get; }

        public ObservableCollection<ItemPropertyDefinition> ItemPropertyDefinitions { get; } = new ObservableCollection<ItemPropertyDefinition>();

        /// <summary>Chooses the value editor of a condition from its ItemPropertyDefinition.</summary>
        public DataTemplateSelector EditorTemplateSelector { get; set; }

        /// <summary>Called with the operators offered for a field; may remove some.</summary>
        protected virtual void OnFilterOperatorsLoading(FilterOperatorsLoadingEventArgs e)
        {
        }

        /// <summary>Called for each value editor made, before its DataContext is the condition.</summary>
        protected virtual void OnEditorCreated(EditorCreatedEventArgs e)
        {
        }

        /// <summary>Gives a condition the type of its field (converting its value) and hooks groups.</summary>
        private void Prepare(IFilterDescriptor descriptor)
        {
            if (descriptor is CompositeFilterDescriptor composite)
            {
                composite.FilterDescriptors.Preparing = Prepare;
                foreach (var inner in composite.FilterDescriptors) Prepare(inner);
            }
            else if (descriptor is FilterDescriptor condition)
            {
                condition.MemberType = ItemPropertyDefinitions.FirstOrDefault(p => p.PropertyName == condition.Member)?.PropertyType;
            }
        }

        private List<Operator> LoadOperators(ItemPropertyDefinition definition)
        {
            // Text takes every operator; other types compare, and test for null when they can hold it.
            var type = definition.PropertyType;
            var operators = type == typeof(string)
                ? Enum.GetValues(typeof(Operator)).Cast<Operator>().ToList()
                : Comparisons.Concat(!type.IsValueType || Nullable.GetUnderlyingType(type) != null ? new[] { Operator.IsNull, Operator.IsNotNull } : new Operator[0]).ToList();
            OnFilterOperatorsLoading(new FilterOperatorsLoadingEventArgs(definition, operators));
            return operators;
        }

        /// <summary>Rebuilds the view once, after the current batch of changes.</summary>
        private void Invalidate()
        {
            if (_rebuildPending) return;
            _rebuildPending = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _rebuildPending = false;
                var panel = new StackPanel { Margin = new Thickness(4) };
                Content = panel;
                AddLevel(panel, FilterDescriptors, () => FilterDescriptors.LogicalOperator, o => FilterDescriptors.LogicalOperator = o);
            }), DispatcherPriority.Background);
        }

        private void AddLevel(Panel host, FilterDescriptorCollection descriptors, Func<FilterCompositionLogicalOperator> getOperator, Action<FilterCompositionLogicalOperator> setOperator)
        {
            var logical = new ComboBox { ItemsSource = Enum.GetValues(typeof(FilterCompositionLogicalOperator)), SelectedItem = getOperator(), MinWidth = 60 };
            logical.SelectionChanged += (s, e) => setOperator((FilterCompositionLogicalOperator)logical.SelectedItem);
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(logical);
            header.Children.Add(CreateButton("+ Condition", () => descriptors.Add(NewCondition())));
            header.Children.Add(CreateButton("+ Group", () => descriptors.Add(new CompositeFilterDescriptor())));
            host.Children.Add(header);

            foreach (var descriptor in descriptors.ToList())
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(16, 2, 0, 2) };
                // The row joins the tree first, so editor templates are found from it.
                host.Children.Add(row);
                if (descriptor is CompositeFilterDescriptor composite)
                {
                    var group = new StackPanel();
                    row.Children.Add(group);
                    AddLevel(group, composite.FilterDescriptors, () => composite.LogicalOperator, o => composite.LogicalOperator = o);
                }
                else
                {
                    AddCondition(row, (FilterDescriptor)descriptor);
                }

                row.Children.Add(CreateButton("×", () => descriptors.Remove(descriptor)));
            }
        }

        private void AddCondition(Panel row, FilterDescriptor condition)
        {
            var definition = ItemPropertyDefinitions.FirstOrDefault(p => p.PropertyName == condition.Member);
            var member = new ComboBox { ItemsSource = ItemPropertyDefinitions, DisplayMemberPath = nameof(ItemPropertyDefinition.DisplayName), SelectedItem = definition, MinWidth = 120 };
            member.SelectionChanged += (s, e) =>
            {
                // A new field starts without a value, with its own type and first operator.
                var field = (ItemPropertyDefinition)member.SelectedItem;
                condition.Value = null;
                condition.Member = field.PropertyName;
                condition.MemberType = field.PropertyType;
                condition.Operator = DefaultOperator(LoadOperators(field));
                Invalidate();
            };
            row.Children.Add(member);
            if (definition == null) return;

            var editorHost = new ContentPresenter { MinWidth = 120, Margin = new Thickness(2, 0, 2, 0) };
            var operators = new ComboBox { ItemsSource = LoadOperators(definition), SelectedItem = condition.Operator, MinWidth = 110 };
            operators.SelectionChanged += (s, e) =>
            {
                condition.Operator = (Operator)operators.SelectedItem;
                editorHost.Visibility = condition.Operator.IsUnaryOperator() ? Visibility.Collapsed : Visibility.Visible;
            };
            row.Children.Add(operators);
            row.Children.Add(editorHost);
            editorHost.Visibility = condition.Operator.IsUnaryOperator() ? Visibility.Collapsed : Visibility.Visible;

            var editor = EditorTemplateSelector?.SelectTemplate(definition, editorHost)?.LoadContent() as FrameworkElement ?? CreateDefaultEditor(definition.PropertyType);
            // Told before the editor gets the condition, so what the handler sets is a default
            // that the condition's own value then replaces, not a value written into it.
            OnEditorCreated(new EditorCreatedEventArgs(definition, editor));
            editor.DataContext = condition;
            editorHost.Content = editor;

            if (definition.PropertyType == typeof(string))
            {
                var matchCase = new CheckBox { Content = "Aa", ToolTip = "Match case", DataContext = condition, VerticalAlignment = VerticalAlignment.Center };
                matchCase.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(FilterDescriptor.IsCaseSensitive)));
                row.Children.Add(matchCase);
            }
        }

        private FilterDescriptor NewCondition()
        {
            var field = ItemPropertyDefinitions.FirstOrDefault();
            return new FilterDescriptor { Member = field?.PropertyName, Operator = field == null ? Operator.IsEqualTo : DefaultOperator(LoadOperators(field)) };
        }

        private static Operator DefaultOperator(List<Operator> operators) =>
            operators.Contains(Operator.IsEqualTo) || operators.Count == 0 ? Operator.IsEqualTo : operators[0];

        private static FrameworkElement CreateDefaultEditor(Type type)
        {
            var isBool = (Nullable.GetUnderlyingType(type) ?? type) == typeof(bool);
            FrameworkElement editor = isBool ? new CheckBox { VerticalAlignment = VerticalAlignment.Center } : new TextBox();
            editor.SetBinding(isBool ? ToggleButton.IsCheckedProperty : TextBox.TextProperty, new Binding(nameof(FilterDescriptor.Value)));
            return editor;
        }

        private Button CreateButton(string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2, 0, 2, 0), Padding = new Thickness(4, 0, 4, 0) };
            button.Click += (s, e) =>
            {
                action();
                Invalidate();
            };
            return button;
        }
    }
}

namespace Telerik.Windows.Controls.Data.DataFilter
{
    /// <summary>A field conditions can filter on.</summary>
    public class ItemPropertyDefinition
    {
        public ItemPropertyDefinition(string propertyName, Type propertyType, string displayName)
        {
            PropertyName = propertyName;
            PropertyType = propertyType;
            DisplayName = displayName;
        }

        public string PropertyName { get; }

        public Type PropertyType { get; }

        public string DisplayName { get; }
    }

    public class FilterOperatorsLoadingEventArgs : EventArgs
    {
        public FilterOperatorsLoadingEventArgs(ItemPropertyDefinition itemPropertyDefinition, IList<Operator> availableOperators)
        {
            ItemPropertyDefinition = itemPropertyDefinition;
            AvailableOperators = availableOperators;
        }

        public ItemPropertyDefinition ItemPropertyDefinition { get; }

        public IList<Operator> AvailableOperators { get; }
    }

    public class EditorCreatedEventArgs : EventArgs
    {
        public EditorCreatedEventArgs(ItemPropertyDefinition itemPropertyDefinition, FrameworkElement editor)
        {
            ItemPropertyDefinition = itemPropertyDefinition;
            Editor = editor;
        }

        public ItemPropertyDefinition ItemPropertyDefinition { get; }

        public FrameworkElement Editor { get; }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>The operators by name, as values of 015's FilterOperator.</summary>
    public static class FilterOperator
    {
        public const Operator IsEqualTo = Operator.IsEqualTo;
        public const Operator IsNotEqualTo = Operator.IsNotEqualTo;
        public const Operator IsLessThan = Operator.IsLessThan;
        public const Operator IsLessThanOrEqualTo = Operator.IsLessThanOrEqualTo;
        public const Operator IsGreaterThan = Operator.IsGreaterThan;
        public const Operator IsGreaterThanOrEqualTo = Operator.IsGreaterThanOrEqualTo;
        public const Operator DoesNotContain = Operator.DoesNotContain;
        public const Operator IsNull = Operator.IsNull;
        public const Operator IsNotNull = Operator.IsNotNull;
    }

    public interface IFilterDescriptor : INotifyPropertyChanged
    {
    }

    /// <summary>
    /// One condition. Once MemberType is known, Value is kept as that type (a value that does not
    /// convert throws, FormatException for text that is no number).
    /// </summary>
    public class FilterDescriptor : IFilterDescriptor
    {
        private string _member;
        private Operator _operator;
        private object _value;
        private bool _isCaseSensitive;
        private Type _memberType;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member { get => _member; set => Set(ref _member, value); }

        public Operator Operator { get => _operator; set => Set(ref _operator, value); }

        public object Value { get => _value; set => Set(ref _value, ToMemberType(value)); }

        public bool IsCaseSensitive { get => _isCaseSensitive; set => Set(ref _isCaseSensitive, value); }

        public Type MemberType
        {
            get => _memberType;
            set
            {
                Set(ref _memberType, value);
                Value = _value;
            }
        }

        /// <summary>A condition counts once it has a value, or when its operator takes none.</summary>
        public bool IsActive => _value != null || _operator.IsUnaryOperator();

        private object ToMemberType(object value)
        {
            var type = _memberType == null ? null : Nullable.GetUnderlyingType(_memberType) ?? _memberType;
            if (value == null || type == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, value);
            return value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)
                ? Convert.ChangeType(value, type, CultureInfo.InvariantCulture)
                : TypeDescriptor.GetConverter(type).ConvertFrom(null, CultureInfo.InvariantCulture, value);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>A group of conditions joined by LogicalOperator.</summary>
    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        private FilterCompositionLogicalOperator _logicalOperator;

        public event PropertyChangedEventHandler PropertyChanged;

        public FilterCompositionLogicalOperator LogicalOperator
        {
            get => _logicalOperator;
            set
            {
                _logicalOperator = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LogicalOperator)));
            }
        }

        public FilterDescriptorCollection FilterDescriptors { get; set; } = new FilterDescriptorCollection();
    }

    /// <summary>Conditions and groups of one level, joined by LogicalOperator.</summary>
    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
        private FilterCompositionLogicalOperator _logicalOperator;

        /// <summary>Set by the RadDataFilter that owns the collection; runs before each item joins.</summary>
        internal Action<IFilterDescriptor> Preparing;

        public FilterCompositionLogicalOperator LogicalOperator
        {
            get => _logicalOperator;
            set
            {
                _logicalOperator = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LogicalOperator)));
            }
        }

        public void AddRange(IEnumerable<IFilterDescriptor> descriptors)
        {
            foreach (var descriptor in descriptors) Add(descriptor);
        }

        protected override void InsertItem(int index, IFilterDescriptor item)
        {
            Preparing?.Invoke(item);
            base.InsertItem(index, item);
        }
    }
}
