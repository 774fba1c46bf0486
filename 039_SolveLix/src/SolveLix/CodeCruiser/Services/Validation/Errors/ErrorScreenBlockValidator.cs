/*
 * Checks a screen block for errors in two steps run from one custom rule. First, the data source
 * must be set and must be found among the solution's data sources. Second, every bound property
 * must resolve to an available field. Both steps always run, so a block with no data source can
 * report a data source failure and field failures together. Subclasses fix the property type and
 * supply the plural noun used in the empty-fields message.
 */
using System;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data;
using SolveLix.ViewModels;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.Common;
using SolveLix.CodeCruiser.Services.Validation.Common;
using SolveLix.CodeCruiser.Data.Contracts.Services;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	public abstract class ErrorScreenBlockValidator<TScreenBlock, TScreenBlockProperty> : ErrorValidator<TScreenBlock>
		where TScreenBlock : ScreenBlock<TScreenBlockProperty>
		where TScreenBlockProperty : ScreenBlockProperty, new()
	{
		protected ErrorScreenBlockValidator(ISolutionService solutionService)
			: base(solutionService)
		{
			RuleFor(screenBlock => screenBlock)
				.Custom((screenBlock, context) =>
				{
					ValidateDataSource(screenBlock, context);
					ValidateFields(screenBlock, context);
				});
		}

		private void ValidateDataSource(TScreenBlock screenBlock, ValidationContext<TScreenBlock> context)
		{
			if (screenBlock.DataSource == null)
			{
				context.AddFailure("Data Source", "No data source specified");
				return;
			}
			// A reference match to a solution data source passes first. Otherwise a
			// case-insensitive name match is accepted, so a block holding "orders" passes when the
			// solution has "Orders". A blank name skips the name match and falls through to the
			// failure.
			if (SolutionDataSources.Any(source => source == screenBlock.DataSource))
				return;
			if (!string.IsNullOrWhiteSpace(screenBlock.DataSource.Name))
			{
				if (SolutionDataSources.Any(source => string.Equals(source.Name, screenBlock.DataSource.Name, StringComparison.OrdinalIgnoreCase)))
					return;
			}
			context.AddFailure("Data Source", "No data source specified");
		}

		protected abstract string PropertyPluralName { get; }

		private void ValidateFields(TScreenBlock screenBlock, ValidationContext<TScreenBlock> context)
		{
			// An empty property list yields a single failure and skips the per-property loop
			// entirely.
			if (!screenBlock.Properties.Any())
			{
				context.AddFailure("Fields", $"No {PropertyPluralName} selected");
				return;
			}

			foreach (var property in screenBlock.Properties)
			{
				var attachedField = property?.GetEffectiveEntityProperty(screenBlock.DataSource);
				// Without a data source, the fields are checked against all solution data source
				// fields, and the flag passed to Matches is false.
				var availableFields = screenBlock.DataSource?.Fields ?? SolutionDataSourceFields;
				// With a data source set, an unresolved field means a missing column and must be flagged.
				var dataSourceNeedsCheck = screenBlock.DataSource != null;
				if (EntityFieldBindingComparer.Matches(availableFields, attachedField, dataSourceNeedsCheck))
					continue;

				// Chart series live in the block's properties as well; report them against their binding.
				if (screenBlock is ChartScreenBlock || screenBlock is DashboardScreenBlock)
				{
					var bindingName = property?.BindingMemberName;
					// Chart and dashboard blocks get a series message instead. A blank binding
					// name reports the missing-binding text; otherwise the stale-binding text
					// carries that name.
					context.AddFailure(
						"Field",
						string.IsNullOrWhiteSpace(bindingName)
							? ValidationMessageResources.Chart_NoSeriesBinding
							: string.Format(ValidationMessageResources.Chart_SeriesStaleBinding, bindingName));
					continue;
				}
				// When the field cannot be resolved, show the stored binding name instead.
				var displayName = attachedField?.Name ?? property?.BindingMemberName ?? "";
				// Blank names become "?", so a property with neither a resolved field nor a
				// binding name still yields a readable message.
				context.AddFailure("Field", string.Format(ValidationMessageResources.ScreenBlock_FieldMissingFromSource, string.IsNullOrWhiteSpace(displayName) ? "?" : displayName));
			}
		}
	}
}
