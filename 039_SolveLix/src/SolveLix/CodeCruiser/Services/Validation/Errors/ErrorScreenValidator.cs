/*
 * Adds three independent custom rules for a screen on top of the base name check. Custom server
 * and client actions must have both a service and an implementation. Every block relation must
 * link blocks whose data sources and fields are usable. All child item names at every depth must
 * be unique. Each rule adds failures to the shared context and none stops the others, so one
 * screen can report many failures.
 */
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
	public sealed class ErrorScreenValidator : NameErrorValidator<Screen>
	{
		public ErrorScreenValidator(ISolutionService solutionService)
			: base(solutionService, NameErrors.Type)
		{
			RuleFor(screen => screen)
				.Custom((screen, context) =>
				{
					// Only items with HasActions are searched, and action trees are walked at
					// every depth.
					foreach (var screenItem in screen.Children.Recursive().Where(item => item.HasActions))
					{
						foreach (var action in screenItem.Actions.Recursive().OfType<IAction>())
						{
							switch (action.ActionType)
							{
								case ActionType.CustomServer:
							case ActionType.CustomClient:
									// The cast relies on both custom action types implementing
									// ICustomAction. The two checks below are separate, so an
									// action missing both adds two failures, each carrying the
									// action as its attempted value.
									var customAction = (ICustomAction)action;
									if (customAction.Service == null)
									{
										context.AddFailure(new ValidationFailure("Screen", $"Custom action service not set on screen {screen.Name}, action {action.Name}", action));
									}
									if (customAction.Implementation == null)
									{
										context.AddFailure(new ValidationFailure("Screen", $"Custom action implementation not set on screen {screen.Name}, action {action.Name}", action));
									}
									break;
							}
						}
					}
				});

			RuleFor(screen => screen)
				.Custom((screen, context) =>
				{
					foreach (var screenRelation in screen.BlockRelations)
					{
						IDataSource? childSource = null;
						IDataSource? parentSource = null;

						// A missing child block, or a block without a data source, leaves
						// childSource null, which later also makes IsValidSources fail.
						if (screenRelation.Child?.ScreenBlock != null)
						{
							childSource = screenRelation.Child.ScreenBlock.DataSource;
							if (childSource == null)
							{
								context.AddFailure(new ValidationFailure("Screens", $"Data sources of screen is incorrect, screen '{screen.Name}'"));
							}								
						}
						else
						{
							context.AddFailure(new ValidationFailure("Screens", $"Block is invalid, screen '{screen.Name}'"));
						}								

						if (screenRelation.Child != null && screenRelation.Parent?.ScreenBlock != null)
						{
							parentSource = screenRelation.Parent.ScreenBlock.DataSource;
							if (parentSource == null)
							{
								context.AddFailure(new ValidationFailure("Screens", $"Data sources of screen is incorrect, screen '{screen.Name}'"));
							}								
						}
						else
						{
							context.AddFailure(new ValidationFailure("Screens", $"Block is invalid, screen '{screen.Name}'"));
						}								

						foreach (var screenBlockRelation in screen.BlockRelations)
						{
							// Relation fields are matched against all solution data source fields
							// with the flag false, not against the two blocks' own sources.
							foreach (var childField in screenBlockRelation.Fields.Where(f => !EntityFieldBindingComparer.Matches(SolutionDataSourceFields, f.ChildField, false)))
							{
								context.AddFailure(new ValidationFailure("Block relations", $"Foreign block field '{childField.ChildField.DisplayName}' is invalid"));
							}							

							foreach (var parentField in screenBlockRelation.Fields.Where(f => !EntityFieldBindingComparer.Matches(SolutionDataSourceFields, f.ParentField, false)))
							{
								context.AddFailure(new ValidationFailure("Block relations", $"Primary block field '{parentField.ParentField.DisplayName}' is invalid"));
							}							
						}

						// With both sources present, this still fails when either entity is
						// missing or has a whitespace-only CodeName.
						if (!IsValidSources(childSource, parentSource))
						{
							context.AddFailure(new ValidationFailure("Screens", $"Data sources of screen is incorrect, screen '{screen.DisplayName}'"));
						}
					}
				});

			RuleFor(screen => screen)
				.Custom((screen, context) =>
				{
					// All items at every depth must have unique names.
					ValidateDuplicateNames(screen.Children.Recursive().Select(si => si.Name), "child item", context);
				});
		}

		/// <summary>
		/// Returns false on the first null source, null entity or blank entity CodeName; with no
		/// arguments it returns true.
		/// </summary>
		private static bool IsValidSources(params IDataSource?[] sources)
		{
			foreach (var source in sources)
			{ 
				if (source?.Entity == null)
					return false;
				if (string.IsNullOrWhiteSpace(source.Entity.CodeName))
					return false;
			}
			return true;
		}
	}
}
