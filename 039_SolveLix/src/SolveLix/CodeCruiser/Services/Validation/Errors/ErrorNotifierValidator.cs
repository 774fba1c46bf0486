/*
 * Applies the base name checks to notifiers with just the Type and AtSignAllowed flags and adds no
 * rules of its own.
 */
#nullable enable
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	public sealed class ErrorNotifierValidator : NameErrorValidator<INotifier>
	{
    	public ErrorNotifierValidator(ISolutionService solutionService)
			: base(
				solutionService,
				NameErrors.Type | NameErrors.AtSignAllowed)
		{
		}
	}
}
