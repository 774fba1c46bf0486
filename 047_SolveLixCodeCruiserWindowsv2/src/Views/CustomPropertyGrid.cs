using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.Windows.Contracts.Views;
using SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter;
using SolveLix.CodeCruiser.Windows.v2.EditorAttributes;
using SolveLix.Common;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.Windows.Controls;
using SolveLix.Windows.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Controls.Input;
using CheckBox = System.Windows.Controls.CheckBox;
using BindingMode = System.Windows.Data.BindingMode;
using ValueFormat = SolveLix.ViewModels.EditorAttributes.ValueFormat;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    public partial class CustomPropertyGrid : RadPropertyGrid
    {
        /// <summary>
        /// Cache of built editor templates keyed by the attribute instance; only auto-bound
        /// templates are stored here, because those are built from the attribute and context
        /// without embedding a binding path of their own.
        /// </summary>
        private readonly Dictionary<GUIEditorAttribute, DataTemplate> _editorsDictionary;
        /// <summary>
        /// Names of properties marked as complex for the current item; a change to any of them
        /// makes ItemPropertyChanged_PropertyChanged re-apply the Item binding.
        /// </summary>
        private List<string> _complexProperties;

        public CustomPropertyGrid()
        {
            _editorsDictionary = new Dictionary<GUIEditorAttribute, DataTemplate>();
            AutoGeneratePropertyDefinitions = true;
            Loaded += RadPropertyGrid_Loaded;
            AutoGeneratingPropertyDefinition += RadPropertyGrid_AutoGeneratingPropertyDefinition;
            // Merges the editors dictionary from this assembly so that FindResource can reach the
            // named styles, converters and custom templates used by the template builders below.
            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/Views/EditorsDictionary.xaml")
            });
        }

        protected override void OnItemChanged(object oldItem, object newItem)
        {
            base.OnItemChanged(oldItem, newItem);
            // Moves the change subscription from the old item to the new one, so the grid reacts
            // only to the item it currently shows.
            var oldPropertyChanged = oldItem as System.ComponentModel.INotifyPropertyChanged;
            if (oldPropertyChanged != null)
            {
                oldPropertyChanged.PropertyChanged -= ItemPropertyChanged_PropertyChanged;
            }

            var newPropertyChanged = newItem as System.ComponentModel.INotifyPropertyChanged;
            if (newPropertyChanged != null)
            {
                newPropertyChanged.PropertyChanged += ItemPropertyChanged_PropertyChanged;
            }

            // The complex-property list belongs to one item and is started afresh on every item
            // change.
            _complexProperties = new List<string>();
        }

        private void ItemPropertyChanged_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Clearing and re-setting the same Item binding makes the grid take up the item again,
            // so definitions under a complex property are rebuilt. This only happens when Item is
            // set through a binding; an Item set directly is left as it is.
            if (_complexProperties.Contains(e.PropertyName))
            {
                var itemBinding = BindingOperations.GetBinding(this, RadPropertyGrid.ItemProperty);
                if (itemBinding != null)
                {
                    ClearValue(RadPropertyGrid.ItemProperty);
                    SetBinding(RadPropertyGrid.ItemProperty, itemBinding);
                }
            }
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }
            // Reflection on the sender's runtime type; a name the type does not expose as a public
            // property stops here without touching the description.
            var property = sender.GetType().GetProperty(e.PropertyName);
            if (property == null)
            {
                return;
            }

            // Values that are not a Permission arrive as null and leave the description unchanged.
            UpdatePermissionDescriptionContent(property.GetValue(sender) as Data.Contracts.Security.Permission);
        }

        protected override void OnSelectedFieldChanged(PropertyGridField oldField, PropertyGridField newField)
        {
            base.OnSelectedFieldChanged(oldField, newField);
            // The selected field's DataContext holds its PropertyDefinition; a null field or
            // another context type stops here.
            var definition = ((FrameworkElement)newField)?.DataContext as PropertyDefinition;
            if (definition == null)
            {
                return;
            }

            UpdatePermissionDescriptionContent(definition.Value as Data.Contracts.Security.Permission);
        }

        private void RadPropertyGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first virtualizing panel found in the grid's visual tree has its scroll
            // owner's horizontal bar turned off, so rows are sized to the visible width.
            var vsp = (sender as RadPropertyGrid).ChildrenOfType<VirtualizingStackPanel>().FirstOrDefault();
            if (vsp != null)
            {
                vsp.ScrollOwner.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
        }

        private void RadPropertyGrid_AutoGeneratingPropertyDefinition(object sender, AutoGeneratingPropertyDefinitionEventArgs e)
        {
            var sourceProperty = e.PropertyDefinition.SourceProperty.Descriptor as System.ComponentModel.PropertyDescriptor;
            // Set before the descriptor check, so every generated definition, including those not
            // backed by a PropertyDescriptor, reports exceptions from setters as validation
            // errors.
            e.PropertyDefinition.Binding.ValidatesOnExceptions = true;
            if (sourceProperty == null)
            {
                return;
            }
            // Properties the provider hides are cancelled and get no row.
            if (!PropertyGridProvider.IsVisible(sourceProperty))
            {
                e.Cancel = true;
                return;
            }
            e.PropertyDefinition.IsReadOnly = PropertyGridProvider.IsReadOnly(Item, sourceProperty);
            var realPropertyDescriptor = GetRealPropertyDescriptor(sourceProperty);
            // Checked-list editors stay editable even when the provider reports the property as
            // read-only.
            if (realPropertyDescriptor?.Attributes[typeof (GUICheckedListComboBoxAttribute)] is GUICheckedListComboBoxAttribute || realPropertyDescriptor?.Attributes[typeof (GUISortingCheckedListComboBoxAttribute)] is GUISortingCheckedListComboBoxAttribute)
            {
                e.PropertyDefinition.IsReadOnly = false;
            }
            if (realPropertyDescriptor != null)
            {
                // The editor template replaces the grid's default one only when an attribute
                // produced a template.
                DataTemplate dataTemplate = GetDataTemplate(realPropertyDescriptor,
                    e.PropertyDefinition.AutoGeneratedPath, e.PropertyDefinition.IsReadOnly);
                if (dataTemplate != null)
                {
                    e.PropertyDefinition.EditorTemplate = dataTemplate;
                }
            }
            // A complex property takes its expanded state from the attribute and is recorded so
            // its changes trigger a rebind.
            var complexPropertyAttr = sourceProperty.Attributes[typeof(GUIComplexPropertyAttribute)] as GUIComplexPropertyAttribute;
            if (complexPropertyAttr != null)
            {
                e.PropertyDefinition.IsExpanded = complexPropertyAttr.IsExpanded;
                _complexProperties.Add(sourceProperty.Name);
            }
        }
        /// <summary>
        /// Types treated like primitives when an attribute leaves AutoBind unset; see GetAutoBind.
        /// </summary>
        private static readonly List<Type> AutoBindSpecialTypes = new List<Type>(4)
        {
            typeof (Guid),
            typeof (DateTime),
            typeof (Color),
            typeof (TimeSpan)
        };

        /// <summary>
        /// Carries the binding path of one property and whether its editor may be auto-bound. A
        /// path with a parent part, such as "Settings.Name", never auto-binds, and related bindings
        /// are resolved next to it through GetAbsolutePath.
        /// </summary>
        public struct AutoBindContext
        {
            public AutoBindContext(bool autoBind, string bindingPath, bool isReadOnly)
                : this()
            {
                this.BindingPath = bindingPath;
                this.BindingParentPathPart = GetParentPathPart(bindingPath);
                // Auto-binding needs both the request and a top-level path; for "Settings.Name"
                // the parent part is "Settings", so AutoBind becomes false.
                this.AutoBind = autoBind && string.IsNullOrEmpty(this.BindingParentPathPart);
                this.IsReadOnly = isReadOnly;
            }

            /// <summary>
            /// Matched right to left, so the child group takes the last segment and the parent
            /// group the part before its dot. For "Settings.Items[0]" parent is "Settings" and
            /// child "Items[0]"; for a plain "Name" the parent group does not take part and reads
            /// as an empty string.
            /// </summary>
            private static readonly Regex ParentPartRegex = new Regex(@"^((?<parent>(\w|\[|\])*)\.)?(?<child>(\w|\[|\])+)", RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.RightToLeft | RegexOptions.CultureInvariant);

            private static string GetParentPathPart(string bindingPath)
            {
                var regexMatch = ParentPartRegex.Match(bindingPath);
                if (regexMatch.Success)
                {
                    return regexMatch.Groups["parent"].Value;
                }
                // Null when no segment matches, for example on an empty path; both null and empty
                // count as top-level.
                return null;
            }

            public bool AutoBind { get; }
            public string BindingParentPathPart { get; }
            public string BindingPath { get; }
            public bool IsReadOnly { get; }

            /// <summary>
            /// Places a sibling path beside the bound property: with parent "Settings", "Items"
            /// becomes "Settings.Items"; a top-level property returns the path unchanged.
            /// </summary>
            public string GetAbsolutePath(string bindingPath)
            {
                if (!string.IsNullOrEmpty(this.BindingParentPathPart))
                {
                    return this.BindingParentPathPart + "." + bindingPath;
                }
                return bindingPath;
            }

            public Binding CreateBinding(string property)
            {
                return new Binding(GetAbsolutePath(property));
            }
        }

        private System.ComponentModel.PropertyDescriptor GetRealPropertyDescriptor(System.ComponentModel.PropertyDescriptor desc)
        {
            return desc;
        }

        public SolveLix.CodeCruiser.Windows.Contracts.Views.IPropertyGridProvider PropertyGridProvider { get; set; }

        /// <summary>
        /// Returns null when the property has no editor attribute, so the grid keeps its default
        /// editor.
        /// </summary>
        private System.Windows.DataTemplate GetDataTemplate(System.ComponentModel.PropertyDescriptor propDescr, string bindingPath, bool readOnly)
        {
            var attrEditor = propDescr.Attributes[typeof(GUIEditorAttribute)] as GUIEditorAttribute;
            if (attrEditor == null)
            {
                return null;
            }

            if (attrEditor is GUICheckedListComboBoxAttribute)
            {
                readOnly = false;
            }

            DataTemplate dataTemplate;
            // A cache hit returns the template as it was first built for this attribute.
            if (!_editorsDictionary.TryGetValue(attrEditor, out dataTemplate))
            {
                // An explicit AutoBind on the attribute wins; otherwise the property type decides.
                // The read-only flag passed here comes from the descriptor itself, except for
                // checked-list editors.
                var autoBind = new AutoBindContext(attrEditor.AutoBind ?? GetAutoBind(propDescr.PropertyType), bindingPath, !(attrEditor is GUICheckedListComboBoxAttribute) && propDescr.IsReadOnly);
                dataTemplate = GetDataTemplate(attrEditor, autoBind, readOnly);
                if (autoBind.AutoBind)
                {
                    _editorsDictionary.Add(attrEditor, dataTemplate);
                }
            }
            return dataTemplate;
        }

        /// <summary>
        /// For example int and enums auto-bind, as do the four special types, while string and
        /// decimal do not because they are not primitive types.
        /// </summary>
        private static bool GetAutoBind(Type type)
        {
            return type.IsPrimitive || type.IsEnum || AutoBindSpecialTypes.Contains(type);
        }

        private DataTemplate GetDataTemplate(GUIEditorAttribute attr, AutoBindContext autobind, bool readOnly)
        {
            if (attr == null)
            {
                return null;
            }
            // A custom edit attribute names a template in the merged resources, and that template
            // is used as it is.
            var guiCustomEditAttribute = attr as GUICustomEditAttribute;
            if (guiCustomEditAttribute != null)
            {
                return (DataTemplate)FindResource(guiCustomEditAttribute.TemplateName);
            }

            DataTemplate dataTemplate;

            // The builders are tried in this order and the first whose attribute type matches
            // wins. For a plain combo box an empty SelectedValuePath binds the selected item
            // itself; otherwise the selected value is bound.
            if (GetCodeTemplate<RadComboBox, GUIComboBoxAttribute>(attr, autobind,
                a => String.IsNullOrEmpty(a.SelectedValuePath) ? RadComboBox.SelectedItemProperty : RadComboBox.SelectedValueProperty,
                InitComboBox, readOnly, out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<TreeItemViewModelComboBox, GUITreeViewModelComboBoxAttribute>(
                    attr, autobind, TreeItemViewModelComboBox.SelectedValueProperty, InitComboBoxTreeViewModels, readOnly,
                    out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<CheckBox, GUICheckBoxAttribute>(attr, autobind, CheckBox.IsCheckedProperty, readOnly,
                out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<TextBox, GUITextBoxAttribute>(attr, autobind, TextBox.TextProperty, readOnly,
                out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<RadNumericUpDown, GUINumericUpDownAttribute>(attr, autobind, RadNumericUpDown.ValueProperty, InitRadNumericUpDown, readOnly,
                out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<RadComboBox, GUIResPictureAttribute>(
                attr, autobind, RadComboBox.SelectedValueProperty, InitResPicture, readOnly, out dataTemplate))
            {
                return dataTemplate;
            }

            if (GetCodeTemplate<RadColorPicker, GUIColorPickerAttribute>(attr, autobind, RadColorPicker.SelectedColorProperty, InitColorPicker, readOnly, out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<DataFilterDropDownButton, GUIDataFilterAttribute>(attr, autobind, DataFilterDropDownButton.FilterModelProperty, readOnly, out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<CollectionEditorPicker, GUICollectionEditorAttribute>(
                attr, autobind, CollectionEditorPicker.SourceProperty, readOnly, out dataTemplate))
            {
                return dataTemplate;
            }

            if (GetCodeTemplate<SortingCheckedListComboBox, GUISortingCheckedListComboBoxAttribute>(attr, autobind, SortingCheckedListComboBox.SelectedItemsProperty, InitSortingCheckedListComboBox, readOnly, out dataTemplate))
                return dataTemplate;

            if (GetCodeTemplate<CheckedListComboBox, GUICheckedListComboBoxAttribute>(attr, autobind, CheckedListComboBox.SelectedItemsProperty, InitCheckedListComboBox, readOnly, out dataTemplate))
                return dataTemplate;

            // No builder matched the attribute type, so the grid keeps its default editor.
            return null;
        }

        /// <summary>
        /// Copies the attribute's optional settings onto the factory; each limit, step, digit count
        /// or unit is set only when the attribute says it has one.
        /// </summary>
        private static void InitRadNumericUpDown(GUINumericUpDownAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            // The attribute's value format is cast straight to Telerik's enum, so the two enums
            // must keep matching values.
            factory.SetValue(RadNumericUpDown.ValueFormatProperty, (Telerik.Windows.Controls.Input.ValueFormat)attr.ValueFormat);
            if (attr.HasMin)
            {
                factory.SetValue(RadNumericUpDown.MinimumProperty, attr.Min);
            }
            if (attr.HasMax)
            {
                factory.SetValue(RadNumericUpDown.MaximumProperty, attr.Max);
            }
            if (attr.HasStep)
            {
                factory.SetValue(RadNumericUpDown.SmallChangeProperty, attr.Step);
            }
            if (attr.HasNumberDigits)
            {
                factory.SetValue(RadNumericUpDown.NumberFormatInfoProperty, GetNumberFormatInfo(attr));
            }
            if (!string.IsNullOrEmpty(attr.CustomUnit))
            {
                factory.SetValue(RadNumericUpDown.CustomUnitProperty, attr.CustomUnit);
            }
        }

        /// <summary>
        /// Only the decimal-digit field for the chosen format is changed on a fresh
        /// NumberFormatInfo. For Percent with NumberDigits 2, PercentDecimalDigits becomes 2 while
        /// the numeric and currency digits keep their defaults. Any other format throws.
        /// </summary>
        private static NumberFormatInfo GetNumberFormatInfo(GUINumericUpDownAttribute attr)
        {
            var numberFormatInfo = new NumberFormatInfo();
            switch (attr.ValueFormat)
            {
                case ValueFormat.Numeric: numberFormatInfo.NumberDecimalDigits = attr.NumberDigits; break;
                case ValueFormat.Currency: numberFormatInfo.CurrencyDecimalDigits = attr.NumberDigits; break;
                case ValueFormat.Percent: numberFormatInfo.PercentDecimalDigits = attr.NumberDigits; break;
                default: throw new ArgumentOutOfRangeException();
            }
            return numberFormatInfo;
        }

        private void InitResPicture(GUIResPictureAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            factory.SetValue(RadComboBox.StyleProperty, FindResource("PictureResComboBoxStyle"));
            // Items come from the Icons or Images collection of the ResourceManager found on the
            // DataContext of the nearest PropertySetGridView above the editor.
            var resPicBinding = context.CreateBinding($@"DataContext.ResourceManager.{(attr.Group == ResourceGroup.Icons ? "Icons" : "Images")}");
            resPicBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof (PropertySetGridView), 1);
            factory.SetBinding(RadComboBox.ItemsSourceProperty, resPicBinding);
        }

        private void InitColorPicker(GUIColorPickerAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            factory.SetValue(RadColorPicker.StyleProperty, FindResource("ColorPickerTemplateStyle"));
            factory.SetValue(RadColorPicker.AutomaticColorProperty, attr.GetAutomaticColor());
        }

        /// <summary>
        /// Items are bound through the context, so the source path sits beside the edited property;
        /// display and value paths and the clear button are applied only when the attribute gives
        /// them.
        /// </summary>
        private void InitComboBox(GUIComboBoxAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            factory.SetValue(RadComboBox.StyleProperty, FindResource("ComboBoxStyle"));
            factory.SetBinding(RadComboBox.ItemsSourceProperty, context.CreateBinding(attr.ItemsSourceBinding));
            if (!String.IsNullOrEmpty(attr.DisplayMemberPath))
            {
                factory.SetValue(RadComboBox.DisplayMemberPathProperty, attr.DisplayMemberPath);
            }
            if (!String.IsNullOrEmpty(attr.SelectedValuePath))
            {
                factory.SetValue(RadComboBox.SelectedValuePathProperty, attr.SelectedValuePath);
            }
            if (attr.ClearSelectionButtonVisible)
            {
                factory.SetValue(RadComboBox.ClearSelectionButtonVisibilityProperty, Visibility.Visible);
            }
        }


        private void InitComboBoxTreeViewModels(GUITreeViewModelComboBoxAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            // Both the items and the goto command are bound relative to the edited property's
            // parent path.
            factory.SetBinding(TreeItemViewModelComboBox.ItemsSourceProperty, context.CreateBinding(attr.ItemsSourceBinding));
            factory.SetBinding(TreeItemViewModelComboBox.GotoCommandProperty, context.CreateBinding(attr.GotoCommandBinding));
            
            if (attr.ClearSelectionButtonVisible)
            {
                factory.SetValue(TreeItemViewModelComboBox.ClearSelectionButtonVisibilityProperty, Visibility.Visible);
            }
        }

        private void InitCheckedListComboBox(GUICheckedListComboBoxAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            factory.SetBinding(CheckedListComboBox.ItemsProperty, context.CreateBinding(attr.ItemsSourceBinding));
            // Gives the checked-list editor a minimum height of 23.
            factory.SetValue(FrameworkElement.MinHeightProperty, 23.0);
        }


        private void InitSortingCheckedListComboBox(GUISortingCheckedListComboBoxAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
           factory.SetBinding(SortingCheckedListComboBox.ItemsProperty, context.CreateBinding(attr.ItemsSourceBinding));
            factory.SetValue(FrameworkElement.MinHeightProperty, 23.0);
        }

        /// <summary>
        /// Overload for editors whose value property does not depend on the attribute and need no
        /// extra set-up.
        /// </summary>
        private bool GetCodeTemplate<T, TAttr>(GUIEditorAttribute attr, AutoBindContext autobind, DependencyProperty dependencyProperty, bool readOnly, out DataTemplate template) where T : FrameworkElement where TAttr : GUICodeEditorAttribute
        {
            return GetCodeTemplate<T, TAttr>(attr, autobind, _ => dependencyProperty, null, readOnly, out template);
        }

        /// <summary>
        /// Overload for a fixed value property plus a set-up callback.
        /// </summary>
        private bool GetCodeTemplate<T, TAttr>(GUIEditorAttribute attr, AutoBindContext autobind,
            DependencyProperty dependencyProperty, Action<TAttr, AutoBindContext, FrameworkElementFactory> initControl, bool readOnly,
            out DataTemplate template) where T : FrameworkElement where TAttr : GUICodeEditorAttribute
        {
            return GetCodeTemplate<T, TAttr>(attr, autobind, _ => dependencyProperty, initControl, readOnly, out template);
        }

        /// <summary>
        /// Builds the editor of type T when the attribute is a TAttr; otherwise gives no template.
        /// </summary>
        private bool GetCodeTemplate<T, TAttr>(GUIEditorAttribute attr, AutoBindContext autobind,
            Func<TAttr, DependencyProperty> valuePropertyFunc, Action<TAttr, AutoBindContext, FrameworkElementFactory> initControl, bool readOnly,
            out DataTemplate template) where T : FrameworkElement where TAttr : GUICodeEditorAttribute
        {
            // An attribute of another type leaves the template null, so the caller moves on to the
            // next builder.
            template = attr is TAttr typedAttr ? CreateTemplate<T, TAttr>(typedAttr, autobind, valuePropertyFunc, readOnly, initControl) : null;
            return template != null;
        }

        private DataTemplate CreateTemplate<T, TAttr>(TAttr attr, AutoBindContext autobind, Func<TAttr, DependencyProperty> valuePropertyFunc, bool readOnly, Action<TAttr, AutoBindContext, FrameworkElementFactory> initControl = null) where T : FrameworkElement where TAttr : GUICodeEditorAttribute
        {
            // The value property is picked from the attribute, which lets a combo box switch
            // between SelectedItem and SelectedValue.
            var dependencyProperty = valuePropertyFunc(attr);
            var controlFactory = new FrameworkElementFactory(typeof (T)) { Name = typeof(T).Name + "Factory" };
            // In auto-bind mode the path is always top-level, so bindings built from the context
            // use their paths unchanged.
            if (autobind.AutoBind)
            {
                if (!attr.HasCustomizationForValueBinding)
                {
                    // Only the name of the value property is attached through AutoBindBehavior; no
                    // binding to the data is set here.
                    controlFactory.SetValue(AutoBindBehavior.UpdateBindingOnElementLoadedProperty, dependencyProperty.Name);
                }
                else
                {
                    // With a customized value binding, the behavior gets the Tag property's name,
                    // and the value property is bound to the control's own Tag with the
                    // attribute's mode, trigger and converter.
                    controlFactory.SetValue(AutoBindBehavior.UpdateBindingOnElementLoadedProperty, TagProperty.Name);
                    var binding = autobind.CreateBinding(TagProperty.Name);
                    binding.RelativeSource = new RelativeSource(RelativeSourceMode.Self);
                    binding.Mode = attr.Mode.Convert();
                    binding.UpdateSourceTrigger = attr.UpdateSourceTrigger.Convert();
                    if (!string.IsNullOrEmpty(attr.Converter))
                    {
                        binding.Converter = (IValueConverter)FindResource(attr.Converter);
                    }
                    controlFactory.SetBinding(dependencyProperty, binding);
                }
            }
            else
            {
                // Without auto-binding the value is bound to the full property path, and a
                // read-only property lowers the mode through GetBindingMode.
                var binding = new Binding(autobind.BindingPath)
                {
                    Mode = GetBindingMode(attr.Mode.Convert(), autobind.IsReadOnly),
                    UpdateSourceTrigger = attr.UpdateSourceTrigger.Convert()
                };
                if (!string.IsNullOrEmpty(attr.Converter))
                {
                    binding.Converter = (IValueConverter)FindResource(attr.Converter);
                }
                controlFactory.SetBinding(dependencyProperty, binding);
            }
            // Control set-up runs after the value binding is in place.
            if (initControl != null)
            {
                initControl(attr, autobind, controlFactory);
            }
            // Applied after initControl, so a style named on the attribute replaces one set there.
            if (!string.IsNullOrEmpty(attr.Style))
            {
                controlFactory.SetValue(FrameworkElement.StyleProperty, FindResource(attr.Style));
            }

            // When the control is wrapped, the enabled binding goes on the control before wrapping
            // and, below, on the StackPanel as well.
            if (attr.AlwaysCoverByPanel)
            {
                if (!readOnly && attr.HasIsEnabledBinding)
                {
                    SetIsEnabledBinding(attr, autobind, controlFactory);
                }
                var panelFactory = new FrameworkElementFactory(typeof (StackPanel)) { Name = typeof(T).Name + "GridFactory" };
                panelFactory.AppendChild(controlFactory);
                controlFactory = panelFactory;
            }

            // Skipped for read-only editors, which keep their default enabled state.
            if (!readOnly && attr.HasIsEnabledBinding)
            {
                SetIsEnabledBinding(attr, autobind, controlFactory);
            }

            var dataTemplate = new DataTemplate() { VisualTree = controlFactory };
            // Sealing fixes the template so it can be cached and shared; no factory can be changed
            // after this.
            dataTemplate.Seal();

            return dataTemplate;
        }

        /// <summary>
        /// Adjusts a mode for read-only properties: TwoWay or Default on a read-only property
        /// becomes OneWay, OneWay and OneTime pass through, and OneWayToSource on a read-only
        /// property throws.
        /// </summary>
        private static BindingMode GetBindingMode(BindingMode mode, bool isReadOnly)
        {

            switch (mode)
            {
                case BindingMode.Default:
                case BindingMode.TwoWay:
                    return isReadOnly ? BindingMode.OneWay : mode;
                case BindingMode.OneWay:
                case BindingMode.OneTime:
                    return mode;
                case BindingMode.OneWayToSource:
                    if (isReadOnly) throw new Exception("Wrong usage of binding mode OneWayToSource with readonly property");
                    return mode;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// The enabled path is resolved beside the edited property, and InvertIsEnabled puts an
        /// inverse boolean converter on it.
        /// </summary>
        private static void SetIsEnabledBinding(GUICodeEditorAttribute attr, AutoBindContext context, FrameworkElementFactory factory)
        {
            var binding = context.CreateBinding(attr.IsEnabledBinding);
            if (attr.InvertIsEnabled)
            {
                binding.Converter = InverseBooleanConverter.Instance;
            }
            factory.SetBinding(IsEnabledProperty, binding);
        }

        private void UpdateDescriptionContent(string value)
        {
            // The description block is looked up by name in the visual tree on every call; when
            // the template has no such block, nothing is shown.
            var textBoxDescription = this.ChildrenOfType<TextBlock>().FirstOrDefault(textBlock => textBlock.Name == "PART_DescriptionContentTextBlock");
            if (textBoxDescription == null)
            {
                return;
            }

            textBoxDescription.Text = value;
        }

        private void UpdatePermissionDescriptionContent(Data.Contracts.Security.Permission permission)
        {
            // A null permission leaves whatever description is shown in place.
            if (permission == null)
            {
                return;
            }

            UpdateDescriptionContent(permission.GetDescription());
        }
    }
}
