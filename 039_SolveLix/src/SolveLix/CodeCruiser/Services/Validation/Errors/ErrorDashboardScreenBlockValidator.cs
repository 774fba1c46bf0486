/*
 * Validates a dashboard block's field bindings against its data source in one custom rule over the
 * whole block. It checks the category field first, then each value series, and finally the period
 * date field, but only when the shared period is on. Each failure is filed under a UI label such
 * as "Group rows by" rather than a property path. The type manager is fetched once per validation
 * and passed to the private helpers, which classify a field by its data type GUID and its CLR
 * type.
 */
using System;
using FluentValidation;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	/// <summary>
	/// Validator to check if an object is valid for errors.
	/// </summary>
	public sealed class ErrorDashboardScreenBlockValidator : ErrorScreenBlockValidator<DashboardScreenBlock, ChartScreenBlockSeries>
	{
		/// <summary>
		/// The parametrized ErrorDashboardScreenBlockValidator constructor.
		/// </summary>
		/// <param name="solutionService">The ISolutionService instance.</param>
		/// <returns>New objects of type ErrorDashboardScreenBlockValidator.</returns>
		public ErrorDashboardScreenBlockValidator(ISolutionService solutionService) : base(solutionService)
		{
			RuleFor(screenBlock => screenBlock).Custom((screenBlock, context) =>
			{
				// Without a data source there is nothing to match bindings against, so the block
				// passes this rule with no failures.
				if (screenBlock.DataSource == null) { return; }
				IDataTypeManager typeManager = Module.GetTypesManager();

				var sourceFields = screenBlock.DataSource.Fields;
				var chartCategoryField = screenBlock.CategorySeries?.GetEffectiveEntityProperty(screenBlock.DataSource);
				if (!EntityFieldBindingComparer.Matches(sourceFields, chartCategoryField, true))
				{
					var bindingMemberName = screenBlock.CategorySeries?.BindingMemberName;
					context.AddFailure(
						"Group rows by",
						string.IsNullOrWhiteSpace(bindingMemberName)
							? "Choose a field to group the dashboard values by"
							: string.Format(Properties.ValidationMessageResources.Chart_CategoryStaleBinding, bindingMemberName));
					// Returning here means series and period problems are not reported until the
					// category binding is fixed.
					return;
				}
				else if (IsBinaryField(chartCategoryField, typeManager))
				{
					context.AddFailure("Group rows by", "Binary fields cannot be used to group dashboard values");
				}
				else if (screenBlock.CategorySeries.DateGrouping != ChartDateGrouping.None && !IsDateField(chartCategoryField, typeManager))
				{
					context.AddFailure(
						"Group dates by",
						$"Field '{chartCategoryField.DisplayName}' must be a date or date/time field when date grouping is enabled");
				}

				foreach (var series in screenBlock.Series)
				{
					var chartValueField = series?.GetEffectiveEntityProperty(screenBlock.DataSource);
					if (!EntityFieldBindingComparer.Matches(sourceFields, chartValueField, true))
					{
						var bindingMemberName = series?.BindingMemberName;
						context.AddFailure(
							"Numbers to calculate",
							string.IsNullOrWhiteSpace(bindingMemberName)
								? "Choose a numeric field to calculate"
								: string.Format(Properties.ValidationMessageResources.Chart_SeriesStaleBinding, bindingMemberName));
						// Skipping the type checks gives each series at most one failure, and no
						// type test runs against a field that is not in the source.
						continue;
					}

					if (IsBinaryField(chartValueField, typeManager))
					{
						context.AddFailure("Numbers to calculate", $"Field '{chartValueField.DisplayName}' cannot be calculated because it is binary");
					}
					else if (series.Aggregation != ChartAggregation.Count && !IsNumericChartValueField(chartValueField, typeManager))
					{
						context.AddFailure("Numbers to calculate", $"Field '{chartValueField.DisplayName}' must be numeric for {series.Aggregation}");
					}
				}

				// When the shared period is off, the period date series is never read.
				if (!screenBlock.UseSharedPeriod)
				{
					return;
				}

				var periodDateField = screenBlock.PeriodDateSeries.GetEffectiveEntityProperty(screenBlock.DataSource);
				if (!EntityFieldBindingComparer.Matches(sourceFields, periodDateField, true))
				{
					var bindingMemberName = screenBlock.PeriodDateSeries.BindingMemberName;
					context.AddFailure(
						"Date field",
						string.IsNullOrWhiteSpace(bindingMemberName)
							? "Choose a date field when using the shared dashboard period"
							: $"The saved date field '{bindingMemberName}' is not available in the selected data source");
				}
				else if (!IsDateField(periodDateField, typeManager))
				{
					context.AddFailure("Date field", $"Field '{periodDateField.DisplayName}' must be a date or date/time field");
				}
			});
		}

		/// <inheritdoc/>
		protected override string PropertyPluralName
		{
			get { return "numeric measures"; }
		}

		private static bool IsBinaryField(SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField field, IDataTypeManager typeManager)
		{
			return field.GetDataType(typeManager).Guid == DataTypeGuids.ByteArray;
		}

		/// <summary>
		/// Byte arrays are rejected by GUID. Nullable wrappers are removed, so int? is judged as
		/// int. Anything outside the final list, such as an enum type, returns false.
		/// </summary>
		private static bool IsNumericChartValueField(SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField field, IDataTypeManager typeManager)
		{
			var dataType = field.GetDataType(typeManager);
			if (dataType.Guid == DataTypeGuids.ByteArray)
			{
				return false;
			}

			var clrDataType = dataType.GetClrDataType();
			if (clrDataType?.ClrType == null)
			{
				// A data type with no CLR mapping is accepted, so only fields with a known
				// non-numeric CLR type are rejected.
				return true;
			}

			var clrType = Nullable.GetUnderlyingType(clrDataType.ClrType) ?? clrDataType.ClrType;
			if (clrType == typeof(bool) ||
				clrType == typeof(char) ||
				clrType == typeof(string) ||
				clrType == typeof(DateTime) ||
				clrType == typeof(DateTimeOffset) ||
				clrType == typeof(TimeSpan) ||
				clrType == typeof(Guid))
			{
				return false;
			}

			return clrType == typeof(byte) ||
				clrType == typeof(sbyte) ||
				clrType == typeof(short) ||
				clrType == typeof(ushort) ||
				clrType == typeof(int) ||
				clrType == typeof(uint) ||
				clrType == typeof(long) ||
				clrType == typeof(ulong) ||
				clrType == typeof(float) ||
				clrType == typeof(double) ||
				clrType == typeof(decimal);
		}

		/// <summary>
		/// DateTime and DateTimeOffset pass, with or without Nullable. When no CLR type is mapped,
		/// the field passes only if its data type GUID is the DateTime one.
		/// </summary>
		private static bool IsDateField(SolveLix.CodeCruiser.Data.Contracts.Common.IEntityField field, IDataTypeManager typeManager)
		{
			var clrType = field.GetDataType(typeManager).GetClrDataType()?.ClrType;
			if (clrType == null)
			{
				return field.GetDataType(typeManager).Guid == DataTypeGuids.DateTime;
			}

			var underlyingType = Nullable.GetUnderlyingType(clrType) ?? clrType;
			return underlyingType == typeof(DateTime) || underlyingType == typeof(DateTimeOffset);
		}

	}
}
