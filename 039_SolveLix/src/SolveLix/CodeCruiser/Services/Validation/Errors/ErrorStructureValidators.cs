using System.Linq;
using FluentValidation;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Common;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// The solution name becomes the name of the exported solution file.
    /// </summary>
    public sealed class ErrorSolutionValidator : NameErrorValidator<Solution>
    {
        public ErrorSolutionValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Filename)
        {
        }
    }

    /// <summary>
    /// Split containers get no checks of their own; their panels' content is validated item by item.
    /// </summary>
    public sealed class ErrorSplitContainerValidator : ErrorValidator<SplitContainer>
    {
        public ErrorSplitContainerValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }
    }

    /// <summary>
    /// Wizard names become type names in the generated code.
    /// </summary>
    public sealed class ErrorWizardValidator : NameErrorValidator<Wizard>
    {
        public ErrorWizardValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type)
        {
        }
    }

    /// <summary>
    /// Wizard page names become type names in the generated code.
    /// </summary>
    public sealed class ErrorWizardPageValidator : CommonDataValidator<IWizardPage>
    {
        public ErrorWizardPageValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            RuleFor(page => page).Custom((page, context) => NameValidator<IWizardPage>.Validate(page.Name, NameErrors.Type, context));
        }

        public override ValidationType Type => ValidationType.Error;
    }

    /// <summary>
    /// Server counterpart of <see cref="ErrorClientActionImplementationServiceValidator"/>.
    /// </summary>
    public sealed class ErrorServerActionImplementationServiceValidator
        : NameErrorValidator<ServerActionImplementationService>
    {
        public ErrorServerActionImplementationServiceValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type)
        {
            RuleFor(service => service)
                .Must(service => service.Implementations.All(action => service.Name != action.Name))
                .WithName("Name")
                .WithMessage(ValidationMessageResources.ActionService_ActionNameIsTheSameAsServiceName);

            RuleFor(service => service)
                .Custom((service, context) =>
                    ValidateDuplicateNames(service.Implementations.Select(action => action.Name), "server action", context));
        }
    }
}
