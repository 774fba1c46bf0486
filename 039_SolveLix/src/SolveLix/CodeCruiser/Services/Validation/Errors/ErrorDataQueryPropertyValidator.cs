/*
 * Abstract base for validators of named objects: it passes only the Type name check to
 * NameErrorValidator and registers no rules of its own, so derived classes supply every further
 * rule.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public abstract class ErrorDataQueryPropertyValidator<TInput>
        : NameErrorValidator<TInput> where TInput : INamedObject
    {
        protected ErrorDataQueryPropertyValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type)
        {
        }
    }
}
