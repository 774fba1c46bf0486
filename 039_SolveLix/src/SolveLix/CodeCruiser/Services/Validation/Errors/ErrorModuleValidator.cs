/*
 * Validates a Module: beyond the name checks set up by the base class, it checks the namespace
 * prefix, connection, ports, six common action names, admin credentials, entities, relations and
 * duplicate names. All rules are registered in the constructor and run together on each
 * validation.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	public sealed class ErrorModuleValidator : NameErrorValidator<Module>
	{
		public ErrorModuleValidator(ISolutionService solutionService)
			: base(
				solutionService,
				NameErrors.Type | NameErrors.Filename | NameErrors.AtSignAllowed)
		{
			// The namespace prefix takes the base flags plus FullPointAllowed, and any failure is
			// reported under the name Namespace.
			RuleFor(module => module)
				.Custom(
					(module, context) =>
					{
						NameValidator<Module>.Validate(
							module.NamespacePrefix,
							NameErrors.Type | NameErrors.Filename | NameErrors.AtSignAllowed | NameErrors.FullPointAllowed,
							context,
							"Namespace");
					});

			RuleFor(o => o.DefaultConnection)
				.NotNull()
				.WithMessage(DisplayResources.SqlConnectionShouldBeSpecified);

			// Both port rules reject 0 and 1, so 2 is the smallest port that passes.
			RuleFor(o => o.IngressPort)
				.GreaterThan(1)
				.WithMessage("Ingress port should be greater than 1");

			RuleFor(o => o.ApiPort)
				.GreaterThan(1)
				.WithMessage("Api port should be greater than 1");

			RuleFor(o => o.CommonResources.WizardCreateNewActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_WizardCreateNewCommonResourceIsEmpty);

			RuleFor(o => o.CommonResources.WizardEditActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_WizardEditCommonResourceIsEmpty);

			RuleFor(o => o.CommonResources.WizardViewActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_WizardViewCommonResourceIsEmpty);

			RuleFor(o => o.CommonResources.DeleteActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_DeleteCommonResourceIsEmpty);

			RuleFor(o => o.CommonResources.RefreshActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_RefreshCommonResourceIsEmpty);

			RuleFor(o => o.CommonResources.OpenReportsActionName)
				.NotEmpty().WithMessage(ValidationMessageResources.Module_OpenReportsCommonResourceIsEmpty);

			// An empty DataObjects collection fails here, and the error is labelled Entities
			// rather than the default property name.
			RuleFor(module => module)
				.Must(module => module.DataObjects.Any())
				.WithName("Entities")
				.WithMessage(ValidationMessageResources.Module_ContainsNoEntities);

			// Fields of all relations are flattened into one sequence that passes only if every
			// field has a ParentField; with no relation fields it passes, since All is true on an
			// empty sequence.
			RuleFor(module => module.GetAllRelations().SelectMany(r => r.Fields))
				.Must(relation => relation.All(r => r.ParentField != null))
				.WithName("Relations")
				.WithMessage(ValidationMessageResources.Module_ContainsCorruptedRelations);

			RuleFor(module => module)
				.Custom((module, context) =>
				{
					// Enumerable.Union drops elements that compare equal, so one object listed in
					// two collections counts once, while distinct objects sharing a name still
					// reach the check.
					ValidateDuplicateNames(
						module.DataObjects
							.OfType<IEntity>()
							.Union(module.ExternalSourceDataObjects)
							.Union(module.DataQueries)
							.Select(entity => entity.Name),
						"entity",
						context);

					// Screens from all groups are expanded through Recursive and filtered to
					// Screen before their names are compared.
					ValidateDuplicateNames(
						module
							.ScreenGroups
							.SelectMany(screenGroup => screenGroup.Screens)
							.ToList()
							.AsReadOnly()
							.Recursive()
							.OfType<Data.Screens.Screen>()
							.Select(screen => screen.Name),
						"screen",
						context);

					ValidateDuplicateNames(
						module
							.Wizards
							.Select(wizard => wizard.Name),
						"wizard",
						context);

					ValidateDuplicateNames(
						module
							.ClientActionServices
							.Select(service => service.Name),
						"client action service",
						context);

					ValidateDuplicateNames(
						module
							.ServerActionServices
							.Select(service => service.Name),
						"server action service",
						context);

					// Tables are keyed as schema, dot, object name, so Orders in two schemas gives
					// two different keys.
					ValidateDuplicateNames(
						module
							.DataObjects
							.Select(o => o.DatabaseMapping.GetDbObject())
							.Select(db => db.SchemaName + "." + db.ObjectName),
						"database table",
						context);
				});

			RuleFor(module => module.AdminLogin)
				.NotEmpty()
				.WithMessage(ValidationMessageResources.Module_AdminLoginIsEmpty);

			RuleFor(module => module.AdminPassword)
				.NotEmpty()
				.WithMessage(ValidationMessageResources.Module_AdminPasswordIsEmpty);
		}
	}
}
