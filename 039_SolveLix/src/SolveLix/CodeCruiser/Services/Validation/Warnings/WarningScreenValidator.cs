/*
 * Warning validator for Screen, registered as an ICustomValidator. Any checks it runs come from
 * the WarningValidator<Screen> base; this class only passes on the ISolutionService it receives.
 */
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;

namespace SolveLix.CodeCruiser.Services.Validation.Warnings
{
    public sealed class WarningScreenValidator : WarningValidator<Screen>
    {
        public WarningScreenValidator(ISolutionService solutionService)
            : base(solutionService)
        {            
        }
    }
}
