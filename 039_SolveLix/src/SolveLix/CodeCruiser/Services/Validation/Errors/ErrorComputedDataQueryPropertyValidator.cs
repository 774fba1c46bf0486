/*
 * Validates a computed data query property's expression against the primary entity of the data
 * query that owns it. The owner is found through the view model resolver from the property's tree
 * key, then the expression goes to IFieldExpressionProcessor with the module's server contexts,
 * type manager and the property's expected expression type. Any unsuccessful result adds one
 * generic failure under "Expression".
 */
using FluentValidation;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.ViewModels.Services;
using System.Diagnostics.CodeAnalysis;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Custom validator class
    /// </summary>
    public sealed class ErrorComputedDataQueryPropertyValidator
        : ErrorDataQueryPropertyValidator<ComputedDataQueryProperty>
    {
        #region Constructor(s)

        /// <summary>
        /// Custom constructor
        /// </summary>
        public ErrorComputedDataQueryPropertyValidator(
            ISolutionService solutionService,
            ITreeItemViewModelResolver resolver,
            IFieldExpressionProcessor expressionProcessor)
            : base(solutionService)
        {
            // The owning query is found at validation time, so the check uses the tree as it
            // currently stands.
            RuleFor(computedDataQueryProperty => computedDataQueryProperty)
                .Custom((computedDataQueryProperty, context) =>
                    {
                        // Each null-conditional step turns an unresolved tree key, a missing
                        // parent or a parent whose model is not a DataQuery into null.
                        var dataQuery = resolver.Resolve(computedDataQueryProperty.TreeKey)?.Parent?.Model as DataQuery;
                        if (dataQuery == null)
                        {
                            // Without an owning query there is no primary entity to check against,
                            // so no failure is added.
                            return;
                        }
                        var validationResult = expressionProcessor
                            .ValidateExpression(computedDataQueryProperty.Expression,
                                dataQuery.PrimaryEntity,
                                Module.ServerContexts,
                                Module.GetTypesManager(),
                                computedDataQueryProperty.ExpressionType);
                        // Only IsSuccess is read, and the processor's details are dropped in
                        // favour of a fixed message.
                        if(!validationResult.IsSuccess)
                            context.AddFailure("Expression", "Expression is invalid");
                    }
                );
        }

        #endregion
    }
}
