/*
 * Checks a chart screen block's bindings once it has a data source. The category series must still
 * match a field of that source and suit grouping, and each value series must match a field whose
 * type suits its aggregation. The constructor registers one custom rule that checks the category
 * first and then walks the series, reporting failures under user-facing property names. The three
 * static helpers sort an entity field by its data type, read through the module's type manager, as
 * binary, date or numeric.
 */
using FluentValidation;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Data;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.Services;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Custom validator class
    /// </summary>
    public sealed class ErrorChartScreenBlockValidator
        : ErrorScreenBlockValidator<ChartScreenBlock, ChartScreenBlockSeries>
    {
        #region Constructor(s)

        /// <summary>
        /// Custom constructor
        /// </summary>
        public ErrorChartScreenBlockValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            // The rule targets the whole block so that one lambda can compare the category, the
            // series and the data source against each other.
            RuleFor(screenBlock => screenBlock)
                .Custom((screenBlock, context) =>
                {
                    // A block without a data source has nothing to bind against, so it gets no
                    // binding errors here.
                    if (screenBlock.DataSource == null)
                    {
                        return;
                    }

                    var typeManager = Module.GetTypesManager();
                    var fields = screenBlock.DataSource.Fields;
                    // The null-conditional leaves categoryProperty null when no category series
                    // exists.
                    var categoryProperty = screenBlock.CategorySeries?.GetEffectiveEntityProperty(screenBlock.DataSource);

                    // The binding must match one of the source's fields before any type check
                    // runs.
                    if (!EntityFieldBindingComparer.Matches(fields, categoryProperty, true))
                    {
                        // A blank member name gets the "choose a field" prompt. A name that no
                        // longer matches gets the stale-binding resource with that name, e.g.
                        // "OrderDate" after that field was removed.
                        context.AddFailure(
                            "Group rows by",
                            string.IsNullOrWhiteSpace(screenBlock.CategorySeries?.BindingMemberName)
                                ? "Choose a field to group the chart values by"
                                : string.Format(ValidationMessageResources.Chart_CategoryStaleBinding,
                                    screenBlock.CategorySeries.BindingMemberName));
                        // Returning here skips the series checks too, so a stale category yields
                        // exactly one failure.
                        return;
                    }

                    // Binary is tested first, and the date-grouping check sits in the else branch,
                    // so a category field gets at most one type failure and the series loop still
                    // runs.
                    if (IsBinaryField(categoryProperty, typeManager))
                    {
                        context.AddFailure("Group rows by", "Binary fields cannot be used to group chart values");
                    }
                    else if (screenBlock.CategorySeries.DateGrouping != ChartDateGrouping.None && !IsDateField(categoryProperty, typeManager))
                    {
                        context.AddFailure(
                            "Group dates by",
                            $"Field '{categoryProperty.DisplayName}' must be a date or date/time field when date grouping is enabled");
                    }

                    // Each series produces at most one failure, because its checks form a single
                    // if/else-if chain.
                    foreach (var chartSeries in screenBlock.Series)
                    {
                        var valueProperty = chartSeries?.GetEffectiveEntityProperty(screenBlock.DataSource);
                        // The same comparer as the category, with a blank name again turning into
                        // a prompt rather than a stale-binding message.
                        if (!EntityFieldBindingComparer.Matches(fields, valueProperty, true))
                        {
                            context.AddFailure(
                                "Numbers to calculate",
                                string.IsNullOrWhiteSpace(chartSeries?.BindingMemberName)
                                    ? "Choose a numeric field to calculate"
                                    : string.Format(ValidationMessageResources.Chart_SeriesStaleBinding,
                                        chartSeries.BindingMemberName));
                        }
                        else if (IsBinaryField(valueProperty, typeManager))
                        {
                            // Binary fields are rejected before the aggregation check, even for
                            // Count.
                            context.AddFailure(
                                "Numbers to calculate",
                                $"Field '{valueProperty.DisplayName}' cannot be calculated because it is binary");
                        }
                        else if (chartSeries.Aggregation != ChartAggregation.Count &&
                            !IsNumericChartValueField(valueProperty, typeManager))
                        {
                            // Count accepts any non-binary field. Other aggregations need a
                            // numeric type, e.g. Sum over a string field gives "must be numeric
                            // for Sum", with the enum name filled in.
                            context.AddFailure(
                                "Numbers to calculate",
                                $"Field '{valueProperty.DisplayName}' must be numeric for {chartSeries.Aggregation}");
                        }
                    }
                });
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Override property plural name
        /// </summary>
        protected override string PropertyPluralName
        {
            // This supplies the base validator's plural label for this block's series.
            get { return "numeric measures"; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Unwraps Nullable so a DateTime? or DateTimeOffset? field also counts as a date.
        /// </summary>
        private static bool IsDateField(IEntityField field, IDataTypeManager typeManager)
        {
            var clrType = field.GetDataType(typeManager).GetClrDataType()?.ClrType;
            // When the data type maps to no CLR type, the check falls back to comparing the data
            // type's Guid with the DateTime one.
            if (clrType == null)
            {
                return field.GetDataType(typeManager).Guid == DataTypeGuids.DateTime;
            }

            var underlyingType = Nullable.GetUnderlyingType(clrType) ?? clrType;
            return underlyingType == typeof (DateTime)
                || underlyingType == typeof (DateTimeOffset);
        }

        /// <summary>
        /// This only compares the data type Guid with ByteArray, and the CLR type is not consulted.
        /// </summary>
        private static bool IsBinaryField(IEntityField field, IDataTypeManager typeManager)
        {
            return field.GetDataType(typeManager).Guid == DataTypeGuids.ByteArray;
        }

        private static bool IsNumericChartValueField(IEntityField field, IDataTypeManager typeManager)
        {
            var dataType = field.GetDataType(typeManager);
            // ByteArray is turned down before the CLR lookup, so binary never reaches the
            // permissive branch below.
            if (dataType.Guid == DataTypeGuids.ByteArray)
            {
                return false;
            }

            var clrType = dataType.GetClrDataType()?.ClrType;
            // A data type with no CLR mapping is accepted as numeric.
            if (clrType == null)
            {
                return true;
            }

            // With Nullable unwrapped, int? is checked as int and passes.
            var underlyingType = Nullable.GetUnderlyingType(clrType) ?? clrType;
            // These common non-numeric types return false early. Any type in neither list, such as
            // an enum, also ends up false at the final check.
            if (underlyingType == typeof (bool)
                || underlyingType == typeof (char)
                || underlyingType == typeof (string)
                || underlyingType == typeof (DateTime)
                || underlyingType == typeof (DateTimeOffset)
                || underlyingType == typeof (TimeSpan)
                || underlyingType == typeof (Guid))
            {
                return false;
            }

            return underlyingType == typeof (byte)
                || underlyingType == typeof (sbyte)
                || underlyingType == typeof (short)
                || underlyingType == typeof (ushort)
                || underlyingType == typeof (int)
                || underlyingType == typeof (uint)
                || underlyingType == typeof (long)
                || underlyingType == typeof (ulong)
                || underlyingType == typeof (float)
                || underlyingType == typeof (double)
                || underlyingType == typeof (decimal);
        }

        #endregion
    }
}
