/*
 * Validates a client action implementation service. The base name validator is set up with the
 * Type name check, and this class adds two rules over the service's actions: no action may share
 * the service's name, and action names are checked for duplicates through the inherited helper.
 */
using FluentValidation;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.Data;
using SolveLix.ViewModels.Services;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using IModule = SolveLix.CodeCruiser.Data.Contracts.Solution.IModule;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Custom validator class
    /// </summary>
    public sealed class ErrorClientActionImplementationServiceValidator
        : NameErrorValidator<ClientActionImplementationService>
    {
        #region Constructor(s)

        /// <summary>
        /// Custom constructor
        /// </summary>
        public ErrorClientActionImplementationServiceValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type)
        {
            // All returns true for an empty Implementations, so a service with no actions passes.
            // String == is an ordinal, case-sensitive comparison.
            RuleFor(service => service)
                .Must(service => service.Implementations.All(action => service.Name != action.Name))
                .WithName("Name")
                .WithMessage(ValidationMessageResources.ActionService_ActionNameIsTheSameAsServiceName);

            // Each action is projected to its Name and handed, labelled "client action", to the
            // inherited ValidateDuplicateNames together with this run's context.
            RuleFor(service => service)
                .Custom((service, context) =>
                    ValidateDuplicateNames(service.Implementations.Select(action => action.Name), "client action", context));
        }

        #endregion
    }
}
