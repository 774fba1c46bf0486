/*
 * Base for validators of named objects that classifies their failures as errors and passes the
 * solution service to the common base.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.DatatypeSystem.Contracts;
namespace SolveLix.CodeCruiser.Services.Validation.Common.Specific
{
    public abstract class ErrorValidator<TInput> : CommonDataValidator<TInput> where TInput : INamedObject
    {
        protected ErrorValidator(ISolutionService solutionService) : base(solutionService) { }
        public override ValidationType Type => ValidationType.Error;
    }
}
