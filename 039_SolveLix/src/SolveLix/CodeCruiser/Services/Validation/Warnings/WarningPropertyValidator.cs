/*
 * Warning validator for DataObjectProperty, registered as an ICustomValidator. Any checks it runs
 * come from the WarningValidator<DataObjectProperty> base; this class only passes on the injected
 * ISolutionService.
 */
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;

namespace SolveLix.CodeCruiser.Services.Validation.Warnings
{
    public sealed class WarningPropertyValidator : WarningValidator<DataObjectProperty>
    {
        public WarningPropertyValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }
    }
}
