/*
 * Validates screen groups through the base name validator only, adding no rules of its own.
 */
using FluentValidation;
using FluentValidation.Results;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data;
using SolveLix.ViewModels;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.Common;
using SolveLix.CodeCruiser.Services.Validation.Common;
using SolveLix.CodeCruiser.Data.Contracts.Services;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	public sealed class ErrorScreenGroupValidator : NameErrorValidator<ScreenGroup>
	{
		/// <summary>
		/// The flags combine the type-name check with AtSignAllowed. ErrorScreenValidator passes
		/// only NameErrors.Type, so screens and screen groups differ in that one flag.
		/// </summary>
		public ErrorScreenGroupValidator(ISolutionService solutionService)
			: base(solutionService, NameErrors.Type | NameErrors.AtSignAllowed)
		{
		}
	}
}
