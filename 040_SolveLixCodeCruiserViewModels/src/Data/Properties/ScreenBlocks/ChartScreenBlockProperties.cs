/*
 * Drives the property grid for a chart screen block. Each editable property reads and writes the
 * wrapped chart model's series and category series, then raises change notifications for the
 * computed properties that depend on them, such as Summary, NextStep and the preview. When the
 * data source changes or the fields are refreshed, it drops series rows that have neither a field
 * nor a member name, re-pins the category field, and picks a default category and measure by
 * matching name hints. Measures added through Fields get a Sum or Count aggregation from a
 * collection-changed handler that the Fields setter moves between collections.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    public sealed class ChartScreenBlockProperties : ScreenBlockWithFieldsProperties<ChartScreenBlock, ChartScreenBlockViewModel>
    {
        /// <summary>
        /// Overridden as a plain auto-property and hidden from the grid, so charts show no editor
        /// for the prefix.
        /// </summary>
        [Browsable(false)]
        public override string DataSourceQueryPrefix { get; set; }

        /// <summary>
        /// Redeclared with new only to attach the combo-box editor and display metadata; storage
        /// and change handling stay in the base property.
        /// </summary>
        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(DataSources))]
        [Display(Name = "Data source", Description = "Choose the query or entity that supplies this chart.",
            GroupName = "Data", Order = 1)]
        public new TreeItemKey DataSourceKey
        {
            get { return base.DataSourceKey; }
            set { base.DataSourceKey = value; }
        }

        [Display(Name = "Chart title", Description = "Title shown at the top of this chart.",
            GroupName = "What to show", Order = 1)]
        public string DisplayName
        {
            get { return Model.DisplayName; }
            set
            {
                // There is no equality check here, so every assignment raises both notifications.
                Model.DisplayName = value;
                OnPropertiesChanged(nameof(DisplayName), nameof(Summary));
            }
        }

        [Display(Name = "Display as", Description = "Choose the visual style for this chart.",
            GroupName = "What to show", Order = 2)]
        public ChartTypes ChartType
        {
            get { return Model.ChartType; }
            set
            {
                // The early return matters because PreviewSeries builds a new collection on every
                // read, and each notification would rebuild the preview.
                if (ChartType == value) return;
                Model.ChartType = value;
                OnPropertiesChanged(nameof(ChartType), nameof(Summary), nameof(PreviewSeries), nameof(HasPreviewSeries));
            }
        }

        /// <summary>
        /// Rebuilt on every read from only those series that resolve to a field or carry a member
        /// name, so bindings receive a new collection after each PreviewSeries notification.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<DashboardChartPreviewItem> PreviewSeries =>
            DashboardChartPreviewItem.Build(
                Model.Series.Where(HasBoundMeasure).ToArray(),
                Model.ChartType,
                ResolveSeriesPreviewName);

        /// <summary>
        /// Uses the same filter as PreviewSeries, so it is true exactly when the preview would
        /// contain at least one item.
        /// </summary>
        [Browsable(false)]
        public bool HasPreviewSeries => Model.Series.Any(HasBoundMeasure);

        [Display(Name = "Group label", Description = "Optional label shown below the groups.",
            GroupName = "How to group", Order = 3)]
        public string CategoryDisplayName
        {
            get { return Model.CategorySeries.DisplayName; }
            set
            {
                Model.CategorySeries.DisplayName = value;
                OnPropertiesChanged(nameof(CategoryDisplayName), nameof(Summary));
            }
        }

        [GUITreeViewModelComboBox(IsEnabledBinding = nameof(HasDataSource),
            ItemsSourceBinding = nameof(CategoryFieldMembers))]
        [Display(Name = "Group rows by", Description = "Choose the field whose values form the labels or slices.",
            GroupName = "How to group", Order = 1)]
        public TreeItemKey CategoryField
        {
            get
            {
                // Shows the category field as resolved against the current data source, not
                // necessarily the stored EntityProperty.
                return Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey();
            }
            set
            {
                // Compares against the currently resolved key, so picking the same field again
                // does not reset DateGrouping or raise notifications.
                if (Equals(Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey(), value))
                    return;
                var @field = ResolveEntityField(value);
                // If the key resolves to no field, the binding is cleared and grouping falls back
                // to Values, since date grouping needs a date field.
                if (@field == null)
                {
                    Model.CategorySeries.ClearEntityPropertyBinding();
                    Model.CategorySeries.DateGrouping = ChartDateGrouping.Values;
                }
                else
                {
                    Model.CategorySeries.EntityProperty = @field;
                    // A non-date field forces Values. A date field keeps the previous grouping, so
                    // switching between two date fields while grouping by day stays on day.
                    if (!IsDateMeasure(@field))
                        Model.CategorySeries.DateGrouping = ChartDateGrouping.Values;
                }
                // CategoryDisplayName is notified too, because it reads the category series that
                // was just rebound.
                OnPropertiesChanged(nameof(CategoryField), nameof(CategoryDisplayName), nameof(DateGrouping), nameof(Summary),
                    nameof(IsConfigured), nameof(NextStep));
            }
        }

        [Display(Name = "Group dates by", Description = "Optionally combine date/time labels into hours, days, weeks, or months.",
            GroupName = "How to group", Order = 2)]
        public ChartDateGrouping DateGrouping
        {
            get { return Model.CategorySeries.DateGrouping; }
            set
            {
                if (Model.CategorySeries.DateGrouping == value) return;
                Model.CategorySeries.DateGrouping = value;
                OnPropertiesChanged(nameof(DateGrouping), nameof(Summary));
            }
        }

        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(ValueFormats),
            ClearSelectionButtonVisible = true)]
        [Display(Name = "Label format", Description = "Optional formatting for group labels.",
            GroupName = "How to group", Order = 4)]
        public TreeItemKey CategoryFieldValueFormat
        {
            get
            {
                // An explicit format on the category series wins. Otherwise the combo shows the
                // format GetFormat derives from the module model, so an effective format appears
                // even when none is set.
                return Model.CategorySeries.Formatting.GetTreeKey() ?? Model.CategorySeries.GetFormat(Module.Model).GetTreeKey();
            }
            set
            {
                var formatting = ResolveValueFormat(value);
                // Resolving to the same format as before returns without a notification.
                if (Model.CategorySeries.Formatting == formatting) return;
                Model.CategorySeries.Formatting = formatting;
                OnPropertyChanged(nameof(CategoryFieldValueFormat));
            }
        }

        [GUICheckedListComboBox(ItemsSourceBinding = nameof(DataSourceFields), IsEnabledBinding = nameof(HasDataSource),
            Style = "FieldsCheckedListStyle")]
        [Display(Name = "Measure fields", Description = "Open the checklist and tick one or more numeric fields. Each checked field is a series (color in the legend). Aggregation (Sum/Count/…) is set on that field's child node under this chart in the screen tree.",
            GroupName = "What to show", Order = 3)]
        public override ObservableCollection<IEntityFieldViewModel> Fields
        {
            get { return base.Fields; }
            set
            {
                // The handler is detached from the old collection and attached to the new one, so
                // only the current Fields collection applies default aggregations.
                if (base.Fields != null)
                    base.Fields.CollectionChanged -= ApplyDefaultsToAddedMeasures;
                base.Fields = value;
                if (base.Fields != null)
                    base.Fields.CollectionChanged += ApplyDefaultsToAddedMeasures;
            }
        }

        [Display(Name = "Calculate as", Description = "How the first measure field is aggregated. For additional measures, select the field node under this chart in the screen tree.",
            GroupName = "What to show", Order = 4)]
        public ChartAggregation Aggregation
        {
            // Reflects only the first series with a bound measure; with no such series it reports
            // None.
            get { return Model.Series.FirstOrDefault(HasBoundMeasure)?.Aggregation ?? ChartAggregation.None; }
            set
            {
                var series = Model.Series.FirstOrDefault(HasBoundMeasure);
                // With no bound series the assignment is ignored, so the grid falls back to
                // showing None.
                if (series == null || series.Aggregation == value) return;
                series.Aggregation = value;
                OnPropertiesChanged(nameof(Aggregation), nameof(Summary), nameof(PreviewSeries), nameof(HasPreviewSeries));
            }
        }

        [Display(Name = "Show legend", Description = "Show color keys for the displayed numbers.",
            GroupName = "Appearance", Order = 1)]
        public bool ShowLegend
        {
            get { return Model.ShowLegend; }
            set
            {
                // Like DisplayName, this setter notifies even when the value is unchanged.
                Model.ShowLegend = value;
                OnPropertiesChanged(nameof(ShowLegend), nameof(Summary));
            }
        }

        [Display(Name = "Show data table", Description = "Show a compact values table below the visual.",
            GroupName = "Appearance", Order = 2)]
        public bool ShowTable
        {
            get { return Model.ShowTable; }
            set
            {
                Model.ShowTable = value;
                OnPropertiesChanged(nameof(ShowTable), nameof(Summary));
            }
        }

        [Display(Name = "At a glance", Description = "Plain-language description of this chart.",
            GroupName = "Appearance", Order = 3)]
        public string Summary
        {
            get
            {
                // Traced example: category Status, a series Amount with Sum and a series Quantity
                // with None give "<type> showing Sum of Amount, Quantity, grouped by Status."
                var categoryName = Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? "choose a grouping field";
                var values = Model.Series
                    .Select(s =>
                    {
                        // Falls back to the raw member name when the field does not resolve.
                        // Series with neither name become null and are dropped by the following
                        // Where.
                        var n = s.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? s.BindingMemberName;
                        return string.IsNullOrWhiteSpace(n) ? null : s.Aggregation != ChartAggregation.None ? $"{s.Aggregation} of {n}" : n;
                    })
                    .Where(value => !string.IsNullOrWhiteSpace(value))
                    .ToArray();
                // With no named series, the placeholder text replaces the list.
                var values_ = values.Length == 0 ? "choose numbers to calculate" : string.Join(", ", values);
                return $"{Model.ChartType} showing {values_}, grouped by {categoryName}.";
            }
        }

        /// <summary>
        /// Same three checks as NextStep; true only when all of them pass.
        /// </summary>
        [Browsable(false)]
        public bool IsConfigured => Model.DataSource != null &&
            Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) != null &&
            Model.Series.Any(s => s.GetEffectiveEntityProperty(Model.DataSource) != null);

        [Browsable(false)]
        public string NextStep
        {
            get
            {
                // The checks run in setup order, so only the first missing piece is reported.
                if (Model.DataSource == null) return "Next: choose the query or entity that supplies this chart.";
                if (Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) == null) return "Next: choose how rows should be grouped into labels or slices.";
                if (!Model.Series.Any(series => series.GetEffectiveEntityProperty(Model.DataSource) != null)) return "Next: choose one or more numbers and how they should be calculated.";
                return "This chart is ready.";
            }
        }

        [Browsable(false)]
        public IEnumerable<IEntityFieldViewModel> CategoryFieldMembers => HasDataSource ? DataSourceViewModel.GetFields().ToList() : Array.Empty<IEntityFieldViewModel>();

        protected override void OnDataSourceChanged()
        {
            // Empty rows are purged before the base reacts to the new source. The category is then
            // re-pinned and defaults applied, so the Series.Count check in
            // SelectDefaultsForNewSource sees only real rows.
            PurgeEmptyChartSeriesRows();
            base.OnDataSourceChanged();
            RebindCategory();
            SelectDefaultsForNewSource();
            OnPropertiesChanged(nameof(CategoryFieldMembers), nameof(CategoryField), nameof(Summary), nameof(IsConfigured),
                nameof(NextStep), nameof(PreviewSeries), nameof(HasPreviewSeries));
        }

        /// <summary>
        /// Same cleanup as OnDataSourceChanged, but the category is rebound before the base
        /// refresh. Aggregation is also notified, since refreshed fields can change which series is
        /// first bound.
        /// </summary>
        public override void RefreshFieldsProperty()
        {
            PurgeEmptyChartSeriesRows();
            RebindCategory();
            base.RefreshFieldsProperty();
            SelectDefaultsForNewSource();
            OnPropertiesChanged(nameof(Summary), nameof(IsConfigured), nameof(NextStep), nameof(PreviewSeries),
                nameof(HasPreviewSeries), nameof(Aggregation));
        }

        protected override bool CalcIsValid()
        {
            // A chart with no resolved category field is invalid even when the base checks pass.
            return base.CalcIsValid() && Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) != null;
        }

        /// <summary>
        /// Writes the resolved category back into EntityProperty, but only when the current source
        /// has a field with the same tree key; otherwise the binding is left unchanged.
        /// </summary>
        private void RebindCategory()
        {
            if (Model.DataSource == null)
                return;
            var category = Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource);
            if (category == null)
                return;
            if (Model.DataSource.Fields.Any(field => field.TreeKey == category.TreeKey))
                Model.CategorySeries.EntityProperty = category;
        }

        private void SelectDefaultsForNewSource()
        {
            if (!HasDataSource) return;
            var fields = CategoryFieldMembers.ToArray();
            // A default category is chosen only when the category has neither a property nor a
            // member name, so an existing choice is never overwritten.
            if (Model.CategorySeries.EntityProperty == null && string.IsNullOrWhiteSpace(Model.CategorySeries.BindingMemberName))
            {
                // Priority: the first field hinting at a label (status, type, name and so on),
                // then a date/time field, then simply the first field. For example, with
                // OrderDate, Status and Amount, Status is chosen.
                var category = fields.FirstOrDefault(field => HasNameHint(field.Model, "status", "type", "category", "currency", "name")) ??
                    fields.FirstOrDefault(field => HasNameHint(field.Model, "date", "time")) ?? fields.FirstOrDefault();
                if (category != null)
                {
                    Model.CategorySeries.EntityProperty = category.Model;
                    // A date-like default category starts grouped by hour.
                    if (HasNameHint(category.Model, "date", "time")) Model.CategorySeries.DateGrouping = ChartDateGrouping.Hour;
                }
            }
            // A measure is suggested only when no series exist. It must differ from the category
            // field and match a numeric-sounding hint; if no field matches, no series is added.
            if (Model.Series.Count == 0)
            {
                var measure = fields.FirstOrDefault(field => !Equals(field.Model, Model.CategorySeries.EntityProperty) &&
                    HasNameHint(field.Model, "amount", "total", "count", "value", "price", "quantity", "sum"));
                if (measure != null)
                {
                    ViewModel.AddFields(measure.Model);
                    // The new series is found by its resolved field; if none matches, no
                    // aggregation is set.
                    var series = Model.Series.FirstOrDefault(s => s.GetEffectiveEntityProperty(Model.DataSource) == measure.Model);
                    // Numeric fields default to Sum and all others to Count.
                    if (series != null) series.Aggregation = IsNumericMeasure(measure.Model) ? ChartAggregation.Sum : ChartAggregation.Count;
                }
            }
        }
        
        private static bool HasNameHint(IEntityField field, params string[] hints)
{
    // Name and DisplayName are joined with a space, then each hint is tested as a case-insensitive
    // substring. Matching is therefore loose: "Subtotal" matches "total", and "CustomerName"
    // matches "name".
    var name = field.Name + " " + field.DisplayName;
    return hints.Any(hint => name.IndexOf(hint, StringComparison.OrdinalIgnoreCase) >= 0);
}

        private void PurgeEmptyChartSeriesRows()
        {
            var series = Model.Series;
            // Walks backwards so that RemoveAt does not shift the indices still to be visited.
            for (var index = series.Count - 1; index >= 0; index--)
            {
                var row = series[index];
                // Tests the stored EntityProperty, not the effective one, so a row is kept
                // whenever it has a member name.
                if (row.EntityProperty == null && string.IsNullOrWhiteSpace(row.BindingMemberName))
                    series.RemoveAt(index);
            }
        }

        private void ApplyDefaultsToAddedMeasures(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled; removals, replacements and resets change no
            // aggregations.
            if (e.Action != NotifyCollectionChangedAction.Add || e.NewItems == null) return;
            var addedFields = e.NewItems.Cast<IEntityFieldViewModel>().Select(item => item.Model).ToArray();
            // Only series still on None whose resolved field is among the added ones are touched,
            // so aggregations the user already chose are kept.
            foreach (var series in Model.Series.Where(series => series.Aggregation == ChartAggregation.None && addedFields.Any(field => field == series.GetEffectiveEntityProperty(Model.DataSource))))
            {
                var field = series.GetEffectiveEntityProperty(Model.DataSource);
                // For example, adding a text field yields Count, while a decimal field yields Sum.
                series.Aggregation = field != null && IsNumericMeasure(field) ? ChartAggregation.Sum : ChartAggregation.Count;
            }
            OnPropertiesChanged(nameof(Summary), nameof(IsConfigured), nameof(NextStep), nameof(PreviewSeries),
                nameof(HasPreviewSeries), nameof(Aggregation));
        }

        /// <summary>
        /// A series counts as bound if its field resolves against the current source or it has a
        /// non-blank member name.
        /// </summary>
        private bool HasBoundMeasure(ChartScreenBlockSeries series) =>
            series.GetEffectiveEntityProperty(Model.DataSource) != null || !string.IsNullOrWhiteSpace(series.BindingMemberName);

        private string ResolveSeriesPreviewName(ChartScreenBlockSeries series)
        {
            // An explicit display name wins. Otherwise the name is the resolved field's display
            // name, then the member name, then "Measure", prefixed by the aggregation, as in "Sum
            // · Amount".
            if (!string.IsNullOrWhiteSpace(series.DisplayName)) return series.DisplayName;
            var name = series.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? series.BindingMemberName ?? "Measure";
            return series.Aggregation == ChartAggregation.None ? name : $"{series.Aggregation} · {name}";
        }

        private bool IsDateMeasure(IEntityField field)
        {
            var dataType = field.GetDataType(Module.Model.GetTypesManager());
            // The data type GUID is checked first. Then the CLR type is checked with Nullable
            // unwrapped, so DateTime? and DateTimeOffset? also count as dates.
            if (dataType.Guid == DataTypeGuids.DateTime || dataType.Guid == DataTypeGuids.DateTimeOffset)
                return true;
            var type = dataType.GetClrDataType()?.ClrType;
            if (type != null)
                type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(DateTime) || type == typeof(DateTimeOffset);
        }

        private bool IsNumericMeasure(IEntityField field)
        {
            // With no CLR type the field is not numeric, and callers then choose Count.
            var type = field.GetDataType(Module.Model.GetTypesManager()).GetClrDataType()?.ClrType;
            if (type == null) return false;
            // Nullable is unwrapped so that int? and decimal? match the primitive list below; any
            // other type, such as string or bool, is not numeric.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) ||
                type == typeof(ushort) || type == typeof(int) || type == typeof(uint) ||
                type == typeof(long) || type == typeof(ulong) || type == typeof(float) ||
                type == typeof(double) || type == typeof(decimal);
        }
    }
}
