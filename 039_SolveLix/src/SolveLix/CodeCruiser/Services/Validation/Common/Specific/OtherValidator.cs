/*
 * Abstract base that marks derived validators as ValidationType.Other and passes the solution
 * service on to CommonDataValidator.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;

namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    public abstract class OtherValidator<TInput> : CommonDataValidator<TInput>
    {
        protected OtherValidator(ISolutionService solutionService)
            : base(solutionService) { }



        public override ValidationType Type => ValidationType.Other;
    }
}
