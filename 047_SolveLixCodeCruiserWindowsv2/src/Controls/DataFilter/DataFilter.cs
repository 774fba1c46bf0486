/*
 * Wraps the Telerik RadDataFilter and keeps its filter descriptors in two-way sync with the
 * FilterText of a bound filter model, which holds the filter as XML. Refresh rebuilds the property
 * definitions from the model's members and then LoadFromXml turns the text into descriptors. Any
 * descriptor change, including changes inside nested composites, or a loss of keyboard focus calls
 * Save, which serializes the tree back into FilterText. The _loading and _saving flags stop each
 * direction from re-triggering the other. Operator lists and editors are tailored to the kind of
 * property definition: enum, permission, reference link or string.
 */
namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.Data.DataFilter;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using SolveLix.Windows.Controls;
using Data.Contracts.DataFilter;
using Data.Contracts.Expressions;
using Data.Contracts.Types;
using DatatypeSystem.Contracts;
using Telerik.Windows.Controls.GridView;
using FilterOperator = Telerik.Windows.Data.FilterOperator;

public class DataFilter : RadDataFilter
{
    public DataFilter()
    {
        // Merges EditorsDictionary.xaml from this assembly so that the template selector's
        // resource lookups for ReferenceEditor, EnumEditor and PermissionEditor can find those
        // templates from the editor container.
        Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri($"pack://application:,,,/{Assembly.GetExecutingAssembly().GetName().Name};component/Controls/DataFilter/EditorsDictionary.xaml", UriKind.RelativeOrAbsolute) });
        this.EditorTemplateSelector = new DataFilterCustomEditorTemplateSelector();

        // Only the root collection is hooked here; nested composite collections are hooked by
        // Subscribe as descriptors are added.
        this.FilterDescriptors.CollectionChanged += FilterDescriptors_CollectionChanged;
    }
    protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
        base.OnLostKeyboardFocus(e);
        // Saving on focus loss writes the current state even when no descriptor event fired; Save
        // skips the write when the XML is unchanged.
        this.Save();
    }

    // Using a DependencyProperty as the backing store for Model.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty FilterModelProperty =
        DependencyProperty.Register(nameof(FilterModel), typeof(ViewModels.Contracts.Filter.IFilterModel), typeof(DataFilter), new PropertyMetadata(null, FilterModel_PropertyChangedCallback));
 
    public ViewModels.Contracts.Filter.IFilterModel FilterModel
    {
        get => (ViewModels.Contracts.Filter.IFilterModel)GetValue(FilterModelProperty);
        set => SetValue(FilterModelProperty, value);
    }

    /// <summary>
    /// Moves the PropertyChanged subscription from the old model to the new one so that a replaced
    /// model no longer drives this control, then rebuilds everything; a null new model leaves the
    /// filter empty.
    /// </summary>
    private static void FilterModel_PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var dataFilter = (DataFilter)d;

        if (e.OldValue != null)
        {
            ((ViewModels.Contracts.Filter.IFilterModel)e.OldValue).PropertyChanged -= dataFilter.FilterModel_PropertyChanged;
        }

        if (e.NewValue != null)
        {
            ((ViewModels.Contracts.Filter.IFilterModel)e.NewValue).PropertyChanged += dataFilter.FilterModel_PropertyChanged;
        }

        dataFilter.Refresh();
    }

    private void FilterModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // A FilterText change only reloads the descriptors and keeps the property definitions; any
        // other property change rebuilds both. When Save itself writes FilterText, LoadFromXml
        // returns at once because _saving is set.
        if (e.PropertyName == nameof(this.FilterModel.FilterText))
        {
            this.LoadFromXml(this.FilterModel.FilterText);
        }
        else
        {
            this.Refresh();
        }
    }

    /// <summary>
    /// Recursively converts the descriptor tree into FilterSet and Filter objects. Composites
    /// always become sets, even when empty. Plain descriptors are kept only if they are active and
    /// have a member type, and any other descriptors are dropped.
    /// </summary>
    private static List<FilterComponent> GetFiltersFromFilterDescriptors(IEnumerable<IFilterDescriptor> list)
    {
        var l = new List<FilterComponent>();
        foreach (var item in list)
        {
            if (item is CompositeFilterDescriptor comp)
            {
                var set = new FilterSet()
                {
                    Operator = comp.LogicalOperator,
                    Filters = GetFiltersFromFilterDescriptors(comp.FilterDescriptors.ToList())
                };
                l.Add(set);
            }
            else if (item is FilterDescriptor desc && desc.IsActive && desc.MemberType != null)
            {
                var op = desc.Operator;
                var f = new Filter
                {
                    IsCaseSensitive = op.IsCaseSensitiveAware() && desc.MemberType.IsCaseSensitiveAware() ? desc.IsCaseSensitive : null,
                    Member = desc.Member,
                    Operator = op,
                    Value = desc.Value != null && desc.Value.GetType().Name == "OperatorValueFilterDescriptorBaseUnsetValue" ? null : desc.Value
                };
                l.Add(f);
            }
        }

        return l;
    }

    /// <summary>
    /// Does the reverse of GetFiltersFromFilterDescriptors. Each FilterSet becomes a composite with
    /// its own new collection, and each Filter becomes a descriptor. A null case sensitivity
    /// becomes false.
    /// </summary>
    private static IEnumerable<IFilterDescriptor> GetFilterDescriptorsFromFilters(IEnumerable<FilterComponent> list)
    {
        var l = new List<IFilterDescriptor>();
        foreach (var item in list)
        {
            if (item is FilterSet set)
            {
                var comp = new CompositeFilterDescriptor
                {
                    LogicalOperator = set.Operator,
                    FilterDescriptors = new FilterDescriptorCollection()
                };
                comp.FilterDescriptors.AddRange(GetFilterDescriptorsFromFilters(set.Filters));
                l.Add(comp);
            }
            else if (item is Filter f)
            {
                var desc = new FilterDescriptor
                {
                    IsCaseSensitive = f.IsCaseSensitive ?? false,
                    Member = f.Member,
                    Operator = f.Operator,
                    Value = f.Value
                };
                l.Add(desc);
            }
        }

        return l;
    }
    #region Load - Save

    private string SaveToXml()
    {
        // The root collection's logical operator and its children are wrapped in one FilterSet;
        // LoadFromXml expects the same shape back.
        return new FilterSet { Operator = this.FilterDescriptors.LogicalOperator, Filters = GetFiltersFromFilterDescriptors(this.FilterDescriptors.ToList()) }.ToXmlString();
    }

    private void LoadFromXml(string xml)
    {
        // Save writes FilterText, which raises FilterModel_PropertyChanged; without this return,
        // the descriptors being edited would be cleared and rebuilt from their own XML.
        if (this._saving)
        {
            return;
        }

        // While loading, Save is suppressed, so the CollectionChanged events raised by Clear and
        // Add do not write partial state back to the model.
        this._loading = true;
        try
        {
            // The clear runs before the empty check, so null or empty XML leaves no descriptors.
            this.FilterDescriptors.Clear();
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            FilterSet filterSet = DataFilterExtensions.FromXmlString(xml);
            this.FilterDescriptors.LogicalOperator = filterSet.Operator;
            foreach (IFilterDescriptor desc in GetFilterDescriptorsFromFilters(filterSet.Filters))
            {
                try
                {
                    // Each descriptor is added on its own, so a value that cannot be converted
                    // drops only that descriptor and the rest still load.
                    this.FilterDescriptors.Add(desc);
                }
                catch (System.FormatException)
                {
                    // A stored value that can not be converted to the member type is ignored.
                }
            }
        }
        finally
        {
            this._loading = false;
        }
    }

    private void Save()
    {
        // Save has nothing to write without a model. It is also skipped while descriptors are
        // being rebuilt from the model.
        if (this._loading || this.FilterModel == null)
        {
            return;
        }

        this._saving = true;
        try
        {
            var xml = this.SaveToXml();
            // Comparing first avoids raising a model change, and with it a reload attempt, when
            // nothing changed, for example on a focus loss after no edits.
            if (this.FilterModel.FilterText != xml)
            {
                this.FilterModel.FilterText = xml;
            }
        }
        finally
        {
            this._saving = false;
        }
    }
    #endregion Load - Save

    #region Fields
    private bool _saving;
    private bool _loading;

    #endregion Fields

    #region Methods
    internal void Refresh()
    {
        try
        {
            this._loading = true;
            // Descriptors are cleared before the property definitions they refer to.
            this.FilterDescriptors.Clear();
            this.ItemPropertyDefinitions.Clear();

            if (this.FilterModel == null)
            {
                return;
            }

            // With null LeftMembers no property definitions are added, but the stored FilterText
            // is still loaded.
            if (this.FilterModel.LeftMembers != null)
            {
                this.RefreshFields(this.FilterModel.TypesManager, this.FilterModel.LeftMembers, this.FilterModel.RightOperandLinks);
            }

            this.LoadFromXml(this.FilterModel.FilterText);
        }
        finally
        {
            this._loading = false;
        }
    }

    /// <summary>
    /// Builds the list of fields that can be filtered. A typed link of CLR or enum data type gets a
    /// typed or enum definition plus a companion reference definition that lists the compatible
    /// right-hand links. A typed link of any other data type is skipped. A permission link with at
    /// least one permission gets a permission definition. Every other operand, including a
    /// permission link with no permissions, gets a plain link definition.
    /// </summary>
    private void RefreshFields(DatatypeSystem.Contracts.IDataTypeManager typesManager, IEnumerable<ExpressionLink> leftOperands, IReadOnlyCollection<TypedExpressionLink> rightLinksOperands)
    {
        var linksManager = new TypedLinksManager(typesManager, rightLinksOperands);

        foreach (ExpressionLink operand in leftOperands)
        {
            if (operand is TypedExpressionLink typedLink)
            {
                var dataType = typesManager.GetDataType(typedLink.DataTypeKey);

                if (dataType.IsClrType())
                {
                    var clrItype = ((DatatypeSystem.Contracts.ClrDataType)dataType).ResolveHandle(typedLink.GetDataType(typesManager));
                    this.ItemPropertyDefinitions.Add(new PropertyDefinitions.TypedLinkItemPropertyDefinition(typedLink,clrItype));
                }
                else if (dataType.IsEnum())
                {
                    this.ItemPropertyDefinitions.Add(new PropertyDefinitions.EnumLinkItemPropertyDefinition(typedLink, (EnumDataType)dataType, typedLink.GetDataType(typesManager).IsNullable));
                }
                else
                {
                    continue;
                }

                // The compatible right-hand links are looked up for this operand's data type; a
                // null result becomes an empty array, so the reference definition always has a
                // list.
                var supportedLinks = linksManager.GetSupportedLinks(typedLink.GetDataType(typesManager));
                this.ItemPropertyDefinitions.Add(new PropertyDefinitions.RefLinkItemPropertyDefinition(typedLink, supportedLinks ?? Array.Empty<TypedExpressionLink>()));
            }
            else if (operand is PermissionsExpressionLink pol && pol.Permissions.Count != 0)
            {
                this.ItemPropertyDefinitions.Add(new PropertyDefinitions.PermissionItemPropertyDefinition(pol));
            }
            else
            {
                this.ItemPropertyDefinitions.Add(new PropertyDefinitions.LinkItemPropertyDefinition(operand));
            }
        }
    }

    /// <summary>
    /// Maps each link to a combo item coloured by its kind. A field gets the origin brush only when
    /// FromOrigin is set and no brush otherwise. A parameter gets the parameters brush. A global
    /// context property gets the server brush for a server context and the client brush for any
    /// other context. Any other link type throws ArgumentOutOfRangeException. Because this is an
    /// iterator, the exception surfaces when OnEditorCreated calls ToArray.
    /// </summary>
    private static IEnumerable<LinkComboBoxItem> ConvertToRefComboBoxValues(TypedExpressionLink[] links)
    {
        foreach (TypedExpressionLink link in links)
        {
            switch (link.Type)
            {
                case ExpressionLinkType.Field:
                    {
                        var field = (FieldExpressionLink)link;
                        yield return new LinkComboBoxItem(link, field.FromOrigin ? LinkComboBoxItem.OriginBrush : null);
                    }
                    break;

                case ExpressionLinkType.Parameter:
                    yield return new LinkComboBoxItem(link, LinkComboBoxItem.ParametersBrush);
                    break;

                case ExpressionLinkType.GlobalContextProperty:
                    {
                        GlobalContextPropertyExpressionLink glbContext = (GlobalContextPropertyExpressionLink)link;
                        yield return new LinkComboBoxItem(link, glbContext.Context is Data.Contexts.ServerGlobalContext ? LinkComboBoxItem.ServerGlobalContextBrush : LinkComboBoxItem.ClientGlobalContextBrush);
                    }
                    break;

                default: throw new ArgumentOutOfRangeException();
            }
        }
    }

    private static IEnumerable<EnumComboBoxItem> ConvertToComboBoxValues(IEnumerable<IEnumTypeValue> enumValues)
    {
        return enumValues.Select(link => new EnumComboBoxItem(link));
    }

    #endregion
    /// <summary>
    /// The same handler is attached to every nested composite collection, so additions and removals
    /// at any depth unsubscribe or subscribe the affected items and then save.
    /// </summary>
    private void FilterDescriptors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.OldItems != null)
        {
            foreach (var item in e.OldItems)
            {
                this.Unsubscribe((IFilterDescriptor)item);
            }
        }

        if (e.NewItems != null)
        {
            foreach (var item in e.NewItems)
            {
                this.Subscribe((IFilterDescriptor)item);
                // The as-cast yields null for composites, which the fix-up ignores.
                FixBoolFilterDescriptionInitialization(item as FilterDescriptor);
            }
        }

        this.Save();
    }

    /// <summary>
    /// Applies only to descriptors whose member type is exactly bool. An inactive one gets an
    /// explicit false value.
    /// </summary>
    private static void FixBoolFilterDescriptionInitialization(FilterDescriptor filterDescriptor)
    {
        // Telerik badly initialize the descriptor when the type bool
        if (filterDescriptor == null || filterDescriptor.MemberType != typeof(bool))
        {
            return;
        }

        if (filterDescriptor.IsActive == false)
        {
            filterDescriptor.Value = false;
        }
    }

    /// <summary>
    /// Recursively hooks a composite's inner collection and its existing children, then the item
    /// itself, so edits anywhere in the tree reach Save. Unsubscribe undoes the same steps.
    /// </summary>
    private void Subscribe(IFilterDescriptor item)
    {
        if (item is CompositeFilterDescriptor comp)
        {
            comp.FilterDescriptors.CollectionChanged += this.FilterDescriptors_CollectionChanged;
            foreach (var innerItem in comp.FilterDescriptors)
            {
                this.Subscribe(innerItem);
            }
        }

        item.PropertyChanged += this.FilterDescriptor_PropertyChanged;
    }

    private void FilterDescriptor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The bool fix-up runs on every property change as well as on addition, before the state
        // is saved.
        FixBoolFilterDescriptionInitialization(sender as FilterDescriptor);
        this.Save();
    }

    private void Unsubscribe(IFilterDescriptor item)
    {
        if (item is CompositeFilterDescriptor comp)
        {
            comp.FilterDescriptors.CollectionChanged -= this.FilterDescriptors_CollectionChanged;
            foreach (var innerItem in comp.FilterDescriptors)
            {
                this.Unsubscribe(innerItem);
            }
        }

        item.PropertyChanged -= this.FilterDescriptor_PropertyChanged;
    }

    /// <summary>
    /// Trims the operators offered per field. Enum fields keep only IsEqualTo and IsNotEqualTo,
    /// plus IsNull and IsNotNull when nullable. Permission fields keep only DoesNotContain. String
    /// fields lose the four ordering comparisons.
    /// </summary>
    protected override void OnFilterOperatorsLoading(FilterOperatorsLoadingEventArgs e)
    {
        if (e.ItemPropertyDefinition is PropertyDefinitions.EnumLinkItemPropertyDefinition enumDefinition)
        {
            // ToArray snapshots the operators to remove, so AvailableOperators is not modified
            // while it is being enumerated.
            foreach (var item in e.AvailableOperators.Where(o => o != FilterOperator.IsEqualTo
                                                                && o != FilterOperator.IsNotEqualTo
                                                                && !(enumDefinition.IsNullable &&
                                                                     ((o == FilterOperator.IsNull) ||
                                                                      (o == FilterOperator.IsNotNull))))
                               .ToArray())
            {
                e.AvailableOperators.Remove(item);
            }
        }
        else if ((e.ItemPropertyDefinition is PropertyDefinitions.PermissionItemPropertyDefinition))
        {
            foreach (var item in e.AvailableOperators.Where(o => o != FilterOperator.DoesNotContain).ToArray())
            {
                e.AvailableOperators.Remove(item);
            }
        }
        else if (e.ItemPropertyDefinition.PropertyType == typeof(string))
        {
            // For string type we remove some unsupported operators
            e.AvailableOperators.Remove(FilterOperator.IsGreaterThan);
            e.AvailableOperators.Remove(FilterOperator.IsGreaterThanOrEqualTo);
            e.AvailableOperators.Remove(FilterOperator.IsLessThan);
            e.AvailableOperators.Remove(FilterOperator.IsLessThanOrEqualTo);
        }

        base.OnFilterOperatorsLoading(e);
    }

    protected override void OnEditorCreated(EditorCreatedEventArgs e)
    {
        if (e.ItemPropertyDefinition is PropertyDefinitions.RefLinkItemPropertyDefinition rld)
        {
            ((RadComboBox)e.Editor).ItemsSource = ConvertToRefComboBoxValues(rld.Values).ToArray();
        }

        if (e.ItemPropertyDefinition is PropertyDefinitions.EnumLinkItemPropertyDefinition eld)
        {
            var cb = (RadComboBox)e.Editor;
            // The selected value is reset to Guid.Empty before the enum items are assigned.
            cb.SelectedValue = Guid.Empty;
            cb.ItemsSource = ConvertToComboBoxValues(eld.Values).ToArray();
        }

        if (e.ItemPropertyDefinition is PropertyDefinitions.PermissionItemPropertyDefinition pd)
        {
            var ccb = (CheckedListComboBox)e.Editor;
            ccb.Items = pd.RefValues;

            // Binds the checked items two-way to the Value path of the editor's data context. The
            // converter is built on the same RefValues list, so it maps between the plain value
            // and those items.
            var b = new Binding("Value")
            {
                Mode = BindingMode.TwoWay,
                Converter = new StringToPermissionItemsConverter(pd.RefValues),
                FallbackValue = null
            };
            ccb.SetBinding(CheckedListComboBox.PlainSelectedItemsProperty, b);
        }

        base.OnEditorCreated(e);
    }
}
