/*
 * Base for common-data validators whose failures are classified as warnings; it only passes the
 * solution service through.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    public abstract class WarningValidator<TInput> : CommonDataValidator<TInput>
    {
        protected WarningValidator(ISolutionService solutionService) : base(solutionService) { }
        public override ValidationType Type => ValidationType.Warning;
    }
}
