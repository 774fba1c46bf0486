/*
 * Base for common-data validators whose failures are classified as information rather than errors
 * or warnings.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    public abstract class InformationValidator<TInput> : CommonDataValidator<TInput>
    {
        protected InformationValidator(ISolutionService solutionService) : base(solutionService) { }
        public override ValidationType Type => ValidationType.Info;
    }
}
