using FluentValidation;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Common;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Validator for grid screen blocks
    /// </summary>
    public sealed class ErrorGridScreenBlockValidator : ErrorScreenBlockValidator<GridScreenBlock, GridScreenBlockProperty>
    {
        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="solutionService">Access to solution service</param>
        public ErrorGridScreenBlockValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }

        /// <summary>
        /// Gets the plural name of the property
        /// </summary>
        protected override string PropertyPluralName => "fields";
    }
}
