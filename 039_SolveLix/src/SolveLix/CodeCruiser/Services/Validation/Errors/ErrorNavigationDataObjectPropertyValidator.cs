/*
 * Validates NavigationDataObjectProperty with only the rules of the generic data-object property
 * validator, passing the solution service through.
 */
#nullable enable
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	public sealed class ErrorNavigationDataObjectPropertyValidator
		: ErrorDataObjectPropertyValidator<NavigationDataObjectProperty>
	{
		public ErrorNavigationDataObjectPropertyValidator(ISolutionService solutionService) 
			: base(solutionService)
		{
		}
	}
}
