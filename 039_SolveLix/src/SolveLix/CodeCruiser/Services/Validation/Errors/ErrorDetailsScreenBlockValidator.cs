/*
 * Validates details screen blocks by reusing the ErrorScreenBlockValidator rules for
 * DetailsScreenBlock and its properties, and supplies only "fields" as the plural word the base
 * class uses for those properties.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public sealed class ErrorDetailsScreenBlockValidator
        : ErrorScreenBlockValidator<DetailsScreenBlock,
            DetailsScreenBlockProperty>
    {
        public ErrorDetailsScreenBlockValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }

        protected override string PropertyPluralName { get; } = "fields";
    }
}
