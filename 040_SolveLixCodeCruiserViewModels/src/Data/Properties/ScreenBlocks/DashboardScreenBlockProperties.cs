/*
 * Exposes a dashboard card block to a property editor, mapping each editor property onto the block
 * model's chart type, category series, measure series, period date series and display flags. Each
 * setter raises change notifications for the derived properties that read the value it changed,
 * such as Summary, IsConfigured and NextStep. When the data source changes or fields are
 * refreshed, it removes series rows with neither a field nor a binding member. It then rebinds the
 * category and period series to matching fields of the source and fills in a default grouping,
 * first measure and period field by matching field names against hint words. Measures ticked in
 * the checklist get a default aggregation through a collection-changed handler that the Fields
 * setter attaches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
	/// <summary>
	/// Specializes the fields-based block properties for the dashboard block. Model is the block
	/// being edited and ViewModel its view model, both taken from the generic base.
	/// </summary>
	public sealed class DashboardScreenBlockProperties : ScreenBlockWithFieldsProperties<DashboardScreenBlock, DashboardScreenBlockViewModel>
	{
		/// <summary>
		/// Hidden from the property grid. It is a plain auto-property, so the value lives in this
		/// object's own backing field and is not written to Model.
		/// </summary>
		[Browsable(false)]
		public override string DataSourceQueryPrefix
		{
			get; set;
		}

		/// <summary>
		/// Redeclared with new only so it can carry the combo-box and display attributes. Getter
		/// and setter forward to the base property, so whatever the base setter does still runs.
		/// </summary>
		[GUITreeViewModelComboBox(ItemsSourceBinding = nameof(DataSources))]
		[Display(Name = "Data source", Description = "Choose the query or entity that supplies this card.", GroupName = "Data", Order = 1)]
		public new TreeItemKey? DataSourceKey
		{
			get => base.DataSourceKey;
			set => base.DataSourceKey = value;
		}

		[Display(Name = "Card title", Description = "Title shown at the top of this dashboard card.", GroupName = "What to show", Order = 1)]
		public string DisplayName
		{
			get => Model.DisplayName;
			// No equality check here, so the setter raises notifications even when the title is
			// unchanged.
			set
			{
				Model.DisplayName = value;
				OnPropertiesChanged(nameof(DisplayName), nameof(Summary));
			}
		}

		[Display(Name = "Display as", Description = "Choose the visual style for this card.", GroupName = "What to show", Order = 2)]
		public ChartTypes ChartType
		{
			get => Model.ChartType;
			set
			{
				if (ChartType == value) return;
				Model.ChartType = value;
				// PreviewSeries is notified because the chart type is passed to
				// DashboardChartPreviewItem.Build.
				OnPropertiesChanged(nameof(ChartType), nameof(Summary), nameof(PreviewSeries), nameof(HasPreviewSeries));
			}
		}

		[Browsable(false)]
		public System.Collections.ObjectModel.ObservableCollection<DashboardChartPreviewItem> PreviewSeries
		{
			get
			{
				// Computed on each read rather than cached, from the series that have either an
				// effective field or a binding member name, so the editor sees new data only after
				// a PreviewSeries notification.
				var bindings = Model.Series.Where(HasBoundMeasure).ToArray();
				return DashboardChartPreviewItem.Build(bindings, Model.ChartType, ResolveSeriesPreviewName);
			}
		}

		[Browsable(false)]
		public bool HasPreviewSeries => Model.Series.Any(HasBoundMeasure);

		[Display(Name = "Group label", Description = "Optional label shown below the groups.", GroupName = "How to group", Order = 3)]
		public string CategoryDisplayName
		{
			get => Model.CategorySeries.DisplayName;
			set
			{
				Model.CategorySeries.DisplayName = value;
				OnPropertiesChanged(nameof(CategoryDisplayName), nameof(Summary));
			}
		}

		[GUITreeViewModelComboBox(
			IsEnabledBinding = nameof(HasDataSource),
			ItemsSourceBinding = nameof(CategoryFieldMembers))]
		[Display(Name = "Group rows by", Description = "Choose the field whose values form the labels or slices.", GroupName = "How to group", Order = 1)]
		public TreeItemKey? CategoryField
		{
			get => Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey();
			set
			{
				// Compares against the effective field's key, so choosing the already-bound field
				// changes nothing and raises nothing.
				if (Equals(Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey(), value)) return;
				var @field = ResolveEntityField(value);
				// A selection that resolves to no field clears both the binding and the date
				// grouping.
				if (@field is null)
				{
					Model.CategorySeries.ClearEntityPropertyBinding();
					Model.CategorySeries.DateGrouping = ChartDateGrouping.None;
				}
				else
				{
					Model.CategorySeries.EntityProperty = @field;
					// Date grouping only applies to date fields. For example, Week grouping on an
					// order date is reset to None when the group field is switched to a status
					// field.
					if (!IsDateMeasure(@field)) Model.CategorySeries.DateGrouping = ChartDateGrouping.None;
				}

				// DateGrouping is notified because either branch above may have reset it.
				OnPropertiesChanged(nameof(CategoryField), nameof(CategoryDisplayName), nameof(DateGrouping), nameof(Summary), nameof(IsConfigured), nameof(NextStep));
			}
		}

		[Display(Name = "Group dates by", Description = "Optionally combine date/time labels into hours, days, weeks, or months.", GroupName = "How to group", Order = 2)]
		public ChartDateGrouping DateGrouping
		{
			get => Model.CategorySeries.DateGrouping;
			set
			{
				if (Model.CategorySeries.DateGrouping == value) return;
				Model.CategorySeries.DateGrouping = value;
				OnPropertiesChanged(nameof(DateGrouping), nameof(Summary));
			}
		}

		[GUITreeViewModelComboBox(
			ItemsSourceBinding = nameof(ValueFormats),
			ClearSelectionButtonVisible = true)]
		[Display(Name = "Label format", Description = "Optional formatting for group labels.", GroupName = "How to group", Order = 4)]
		public TreeItemKey? CategoryFieldValueFormat
		{
			// With no explicit formatting, the combo box shows the format the category series
			// reports from the module model.
			get => (Model.CategorySeries.Formatting.GetTreeKey() ?? Model.CategorySeries.GetFormat(Module.Model)?.GetTreeKey());
			set
			{
				var selected = ResolveValueFormat(value);
				if (ReferenceEquals(Model.CategorySeries.Formatting, selected)) return;
				Model.CategorySeries.Formatting = selected;
				// Only this property is notified, because Summary and the other derived texts do
				// not read the formatting.
				OnPropertyChanged(nameof(CategoryFieldValueFormat));
			}
		}

		[GUICheckedListComboBox(
			ItemsSourceBinding = nameof(DataSourceFields),
			IsEnabledBinding = nameof(HasDataSource),
			Style = "FieldsCheckedListStyle")]
		[Display(
			Name = "Measure fields",
			Description = "Open the checklist and tick one or more numeric fields. Each checked field is a series (color in the legend). Aggregation (Sum/Count/…) is set on that field's child node under this card in the screen tree.",
			GroupName = "What to show",
			Order = 3)]
		public override System.Collections.ObjectModel.ObservableCollection<IEntityFieldViewModel> Fields
		{
			get => base.Fields;
			set
			{
				// The handler is detached from the old collection before the swap, so a replaced
				// collection no longer assigns defaults and the handler is never attached twice to
				// the same collection.
				if (base.Fields is not null)
				{
					base.Fields.CollectionChanged -= ApplyDefaultsToAddedMeasures;
				}

				base.Fields = value;

				if (base.Fields is not null)
				{
					base.Fields.CollectionChanged += ApplyDefaultsToAddedMeasures;
				}
			}
		}

		[Display(Name = "Calculate as", Description = "How the first measure field is aggregated. For additional measures, select the field node under this card in the screen tree.", GroupName = "What to show", Order = 4)]
		public ChartAggregation Aggregation
		{
			// Acts only on the first series with a bound measure. It reads None when there is
			// none.
			get => Model.Series.FirstOrDefault(HasBoundMeasure)?.Aggregation ?? ChartAggregation.None;
			set
			{
				var series = Model.Series.FirstOrDefault(HasBoundMeasure);
				// Setting a value is ignored when no series is bound yet.
				if (series is null || series.Aggregation == value) return;
				series.Aggregation = value;
				OnPropertiesChanged(nameof(Aggregation), nameof(Summary), nameof(PreviewSeries), nameof(HasPreviewSeries));
			}
		}


		[Display(Name = "Use dashboard period", Description = "Use the screen's shared Period, DateFrom, and DateTo values.", GroupName = "Period", Order = 1)]
		public bool UseSharedPeriod
		{
			get => Model.UseSharedPeriod;
			set
			{
				if (Model.UseSharedPeriod == value) return;
				Model.UseSharedPeriod = value;
				// Toggling the shared period changes whether a period date field is required,
				// which is why IsConfigured and NextStep are notified.
				OnPropertiesChanged(nameof(UseSharedPeriod), nameof(PeriodSummary), nameof(Summary), nameof(IsConfigured), nameof(NextStep));
			}
		}

		/// <summary>
		/// Uses the same item source as CategoryField, so every field of the source is offered
		/// here, not only date fields.
		/// </summary>
		[GUITreeViewModelComboBox(IsEnabledBinding = nameof(HasDataSource), ItemsSourceBinding = nameof(CategoryFieldMembers), ClearSelectionButtonVisible = true)]
		[Display(Name = "Date field", Description = "Date/time field used to apply the shared dashboard period.", GroupName = "Period", Order = 2)]
		public TreeItemKey? PeriodDateField
		{
			get => Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey();
			set
			{
				if (Equals(Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource).GetTreeKey(), value)) return;
				var @field = ResolveEntityField(value);
				if (@field is null) Model.PeriodDateSeries.ClearEntityPropertyBinding();
				else Model.PeriodDateSeries.EntityProperty = @field;
				OnPropertiesChanged(nameof(PeriodDateField), nameof(PeriodSummary), nameof(Summary), nameof(IsConfigured), nameof(NextStep));
			}
		}

		[Display(Name = "Show legend", Description = "Show color keys for the displayed numbers.", GroupName = "Appearance", Order = 1)]
		public bool ShowLegend
		{
			get => Model.ShowLegend;
			set
			{
				Model.ShowLegend = value;
				OnPropertiesChanged(nameof(ShowLegend), nameof(Summary));
			}
		}

		[Display(Name = "Show data table", Description = "Show a compact values table below the visual.", GroupName = "Appearance", Order = 2)]
		public bool ShowTable
		{
			get => Model.ShowTable;
			set
			{
				Model.ShowTable = value;
				OnPropertiesChanged(nameof(ShowTable), nameof(Summary));
			}
		}

		[Display(Name = "At a glance", Description = "Plain-language description of this card.", GroupName = "Appearance", Order = 3)]
		public string Summary
		{
			get
			{
				// For example, a Bar chart grouped by Status with one series Amount aggregated as
				// Sum and no shared period gives "Bar showing Sum of Amount, grouped by Status.
				// All available dates".
				var group = Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? "choose a grouping field";
				var measures = Model.Series.Select(s =>
				{
					var name = s.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? s.BindingMemberName;
					// Series with no resolvable name return null here and are filtered out, so
					// they never appear as blank entries in the list.
					if (string.IsNullOrWhiteSpace(name)) return null;
					return s.Aggregation == ChartAggregation.None ? name : $"{s.Aggregation} of {name}";
				}).Where(value => !string.IsNullOrWhiteSpace(value)).ToArray();
				var by = measures.Length == 0 ? "choose numbers to calculate" : string.Join(", ", measures);
				return $"{Model.ChartType} showing {by}, grouped by {group}. {PeriodSummary}";
			}
		}

		[Browsable(false)]
		public string PeriodSummary
		{
			get
			{
				if (!Model.UseSharedPeriod) return "All available dates";
				var @field = Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource);
				return @field is null ? "Shared period · choose a date field" : "Shared period · " + @field.DisplayName;
			}
		}

		[Browsable(false)]
		public bool IsConfigured => Model.DataSource is not null
			&& Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) is not null
			&& Model.Series.Any(s => s.GetEffectiveEntityProperty(Model.DataSource) is not null)
			&& (!Model.UseSharedPeriod || Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource) is not null);

		[Browsable(false)]
		public string NextStep
		{
			get
			{
				if (Model.DataSource is null) return "Next: choose the query or entity that supplies this card.";
				if (Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) is null) return "Next: choose how rows should be grouped into labels or slices.";
				if (!Model.Series.Any(series => series.GetEffectiveEntityProperty(Model.DataSource) is not null)) return "Next: choose one or more numbers and how they should be calculated.";
				if (Model.UseSharedPeriod && Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource) is null) return "Next: choose the date field that the shared dashboard period should filter.";
				return "This card is ready.";
			}
		}

		[Browsable(false)]
		public IEnumerable<IEntityFieldViewModel> CategoryFieldMembers
		{
			get
			{
				// Without a data source the combo box gets an empty list. Otherwise the fields are
				// copied into a list.
				if (!HasDataSource) return Array.Empty<IEntityFieldViewModel>();
				return DataSourceViewModel.GetFields().ToList(); // snapshot for combobox
			}
		}

		protected override void OnDataSourceChanged()
		{
			// Empty rows are dropped first so they are not carried into the rebinding. Rebinding
			// follows the base handling, and defaults run last, so they only fill bindings that
			// are still empty.
			PurgeEmptyChartSeriesRows();
			base.OnDataSourceChanged();
			RebindAuxiliaryFields();
			SelectDefaultsForNewSource();

			OnPropertiesChanged(
				nameof(CategoryFieldMembers),
				nameof(CategoryField),
				nameof(PeriodDateField),
				nameof(Summary),
				nameof(PeriodSummary),
				nameof(IsConfigured),
				nameof(NextStep),
				nameof(PreviewSeries),
				nameof(HasPreviewSeries));
		}

		public override void RefreshFieldsProperty()
		{
			// Same steps as OnDataSourceChanged, except that rebinding runs before the base
			// refresh.
			PurgeEmptyChartSeriesRows();
			RebindAuxiliaryFields();
			base.RefreshFieldsProperty();
			SelectDefaultsForNewSource();

			OnPropertiesChanged(nameof(Summary), nameof(IsConfigured), nameof(NextStep), nameof(PreviewSeries), nameof(HasPreviewSeries), nameof(Aggregation), nameof(PeriodDateField), nameof(PeriodSummary));
		}

		/// <summary>
		/// On top of the base checks, a card is invalid until its grouping field resolves against
		/// the current data source.
		/// </summary>
		protected override bool CalcIsValid() => base.CalcIsValid() && Model.CategorySeries.GetEffectiveEntityProperty(Model.DataSource) is not null;

		private void RebindAuxiliaryFields()
		{
			if (Model.DataSource is null) return;

			void Rebind(ChartScreenBlockSeries binding)
			{
				var effective = binding.GetEffectiveEntityProperty(Model.DataSource);
				// The binding is replaced with the effective field only when the current source
				// lists a field with the same TreeKey. Otherwise the existing binding is left
				// untouched.
				if (effective is not null && Model.DataSource.Fields.Any(field => field.TreeKey == effective.TreeKey)) binding.EntityProperty = effective;
			}

			Rebind(Model.CategorySeries);
			Rebind(Model.PeriodDateSeries);
		}

		private void SelectDefaultsForNewSource()
		{
			if (!HasDataSource) return; // don't invent bindings while waiting for a real data source
			var fields = CategoryFieldMembers.ToArray();

			// Only fill the *group* and *first measure* when nothing is chosen yet.
			if (Model.CategorySeries.EntityProperty is null && string.IsNullOrWhiteSpace(Model.CategorySeries.BindingMemberName))
			{
				// Priority order: a name containing status, type, category, currency or name, then
				// date or time, then simply the first field.
				var category = fields.FirstOrDefault(field => HasNameHint(field.Model, "status", "type", "category", "currency", "name"))
					?? fields.FirstOrDefault(field => HasNameHint(field.Model, "date", "time"))
					?? fields.FirstOrDefault();
				if (category is not null)
				{
					Model.CategorySeries.EntityProperty = category.Model;
					// Day grouping is chosen from the field's name, not its data type, so a field
					// named like a date gets it whatever its type.
					if (HasNameHint(category.Model, "date", "time"))
						Model.CategorySeries.DateGrouping = ChartDateGrouping.Day;
				}
			}

			// A default measure is only added when the card has no series at all. The field
			// already used for grouping is excluded.
			if (Model.Series.Count == 0)
			{
				var measure = fields.FirstOrDefault(field => !Equals(field.Model, Model.CategorySeries.EntityProperty) && HasNameHint(field.Model, "amount", "total", "count", "value", "price", "quantity", "sum"));
				if (measure is not null)
				{
					ViewModel.AddFields(measure.Model);
					var first = Model.Series.FirstOrDefault(series => series.GetEffectiveEntityProperty(Model.DataSource) == measure.Model);
					// The series added through the view model is looked up by its effective field
					// so that it can be given Sum for numeric fields or Count otherwise.
					if (first is not null) first.Aggregation = IsNumericMeasure(measure.Model) ? ChartAggregation.Sum : ChartAggregation.Count;
				}
			}

			if (Model.UseSharedPeriod && Model.PeriodDateSeries.GetEffectiveEntityProperty(Model.DataSource) is null)
			{
				// Name hints are tried first. Only if none match does the lookup fall back to the
				// type-based date check.
				var period = fields.FirstOrDefault(field => HasNameHint(field.Model, "date", "time", "created", "updated")) ?? fields.FirstOrDefault(field => IsDateMeasure(field.Model));
				if (period is not null) Model.PeriodDateSeries.EntityProperty = period.Model;
			}
		}

		private static bool HasNameHint(IEntityField field, params string[] hints)
		{
			// Name and display name are joined so that a hint can match either. For example, Name
			// "Amt" with DisplayName "Total amount" matches the hint "amount".
			var name = field.Name + " " + field.DisplayName;
			return hints.Any(hint => name.IndexOf(hint, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		/// <summary>Removes incomplete series rows that have neither a field nor a binding member.</summary>
		private void PurgeEmptyChartSeriesRows()
		{
			var series = Model.Series;
			// The loop runs backwards so that RemoveAt does not shift unvisited rows and skip any.
			for (var i = series.Count - 1; i >= 0; i--)
			{
				var row = series[i];
				if (row.EntityProperty is null && string.IsNullOrWhiteSpace(row.BindingMemberName)) series.RemoveAt(i);
			}
		}

		/// <summary>Default aggregate for each new checklist tick (applies once per field added to the collection).</summary>
		private void ApplyDefaultsToAddedMeasures(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only additions are handled. Removals, replacements and resets leave aggregations as
			// they are.
			if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.NewItems is null) return;

			var addedFields = e.NewItems.Cast<IEntityFieldViewModel>().Select(item => item.Model).ToArray();

			// Only series still at None whose effective field is the same instance as a newly
			// ticked field are changed, so an aggregation already chosen is kept.
			foreach (var series in Model.Series.Where(series => series.Aggregation == ChartAggregation.None && addedFields.Any(field => ReferenceEquals(field, series.GetEffectiveEntityProperty(Model.DataSource)))))
			{
				var mem = series.GetEffectiveEntityProperty(Model.DataSource);
				series.Aggregation = mem is not null && IsNumericMeasure(mem)
					? ChartAggregation.Sum
					: ChartAggregation.Count;
			}

			OnPropertiesChanged(nameof(Summary), nameof(IsConfigured), nameof(NextStep), nameof(PreviewSeries), nameof(HasPreviewSeries), nameof(Aggregation));
		}

		private bool HasBoundMeasure(ChartScreenBlockSeries series) => series.GetEffectiveEntityProperty(Model.DataSource) is not null || !string.IsNullOrWhiteSpace(series.BindingMemberName);

		private string ResolveSeriesPreviewName(ChartScreenBlockSeries series)
		{
			// An explicit series display name wins. Otherwise the field's display name, then the
			// binding member, then "Measure" is used, giving for example "Sum · Amount".
			if (!string.IsNullOrWhiteSpace(series.DisplayName)) return series.DisplayName;
			var fieldName = series.GetEffectiveEntityProperty(Model.DataSource)?.DisplayName ?? series.BindingMemberName ?? "Measure";
			return series.Aggregation == ChartAggregation.None ? fieldName : $"{series.Aggregation} · {fieldName}";
		}

		private bool IsDateMeasure(IEntityField field)
		{
			var type = field.GetDataType(Module.Model.GetTypesManager());
			var typeGuid = type.Guid;
			// The type GUID is checked first. Failing that, the CLR type is unwrapped from
			// Nullable, so DateTime? and DateTimeOffset? also count as dates.
			if (typeGuid == DataTypeGuids.DateTime || typeGuid == DataTypeGuids.DateTimeOffset) return true;
			var clrType = type.GetClrDataType()?.ClrType;
			clrType = clrType is null ? null : Nullable.GetUnderlyingType(clrType) ?? clrType;
			return clrType == typeof(DateTime) || clrType == typeof(DateTimeOffset);
		}

		private bool IsNumericMeasure(IEntityField field)
		{
			var clrType = field.GetDataType(Module.Model.GetTypesManager()).GetClrDataType()?.ClrType;
			// A field with no CLR type is treated as non-numeric, which leads callers to choose
			// Count.
			if (clrType is null) return false;
			clrType = Nullable.GetUnderlyingType(clrType) ?? clrType;
			// Only the built-in integral types, float, double and decimal count as numeric. Types
			// such as bool or char fall through to Count.
			return clrType == typeof(byte) || clrType == typeof(sbyte) || clrType == typeof(short)
				|| clrType == typeof(ushort) || clrType == typeof(int) || clrType == typeof(uint)
				|| clrType == typeof(long) || clrType == typeof(ulong) || clrType == typeof(float)
				|| clrType == typeof(double) || clrType == typeof(decimal);
		}
	}
}
