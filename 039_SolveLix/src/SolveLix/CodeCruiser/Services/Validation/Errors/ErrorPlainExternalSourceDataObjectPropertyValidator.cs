/*
 * Declares an error validator for PlainExternalSourceDataObjectProperty that adds no rules of its
 * own. All its checks come from the ErrorDataObjectPropertyValidator base, built with the given
 * solution service.
 */
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// The <see cref="ErrorPlainExternalSourceDataObjectPropertyValidator"/> class. This class cannot be inherited.
    /// </summary>
    public sealed class ErrorPlainExternalSourceDataObjectPropertyValidator : ErrorDataObjectPropertyValidator<PlainExternalSourceDataObjectProperty>
    {
        public ErrorPlainExternalSourceDataObjectPropertyValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }
    }
}
