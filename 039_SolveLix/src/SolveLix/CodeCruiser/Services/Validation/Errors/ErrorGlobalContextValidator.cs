/*
 * Validates a global context with three rules on the whole object: it must have at least one
 * property, no property may share the context's name, and property names must be unique. The first
 * two rules report failures under the names "Properties" and "Name". The uniqueness check goes to
 * ValidateDuplicateNames from the base validator, which works with the same validation context.
 */
using System.Linq;
using System.Linq.Expressions;
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Validator for Global Contexts
    /// </summary>
    public sealed class ErrorGlobalContextValidator : ErrorValidator<GlobalContext>
    {
        /// <summary>
        /// Cretes a new instance of this class
        /// </summary>
        /// <param name="solutionService">Solution service</param>
        public ErrorGlobalContextValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            RuleFor(globalContext => globalContext)
                .Must(globalContext => globalContext.Properties.Any()).WithMessage("No properties defined").WithName("Properties");
            // The name comparison is exact and case-sensitive, so "Order" and "order" pass. An
            // empty property list also passes, since All is true for no elements, which leaves
            // that case to the previous rule.
            RuleFor(globalContext => globalContext)
                .Must(globalContext => globalContext.Properties.All(property => globalContext.Name != property.Name)).WithMessage(ValidationMessageResources.GlobalContext_FieldNameIsTheSameAsEntityName).WithName("Name");
            RuleFor(globalContext => globalContext)
                    .Custom((globalContext, context) =>
                    {
                        ValidateDuplicateNames(globalContext.Properties.Select(property => property.Name), "property", context);
                    });
        }
    }
}
