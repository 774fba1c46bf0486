using System;
using FluentValidation;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
	/// <summary>
	/// Validator which checks if a INamedObject is valid.
	/// </summary>
	/// <typeparam name="TInput">The type of object being validated.</typeparam>
	public abstract class ErrorDataObjectPropertyValidator<TInput> : NameErrorValidator<TInput> where TInput : INamedObject
	{
		/// <summary>
		/// The parameterised constructor for ErrorDataObjectPropertyValidator.
		/// </summary>
		/// <param name="solutionService">The ISolutionService instance.</param>
		protected ErrorDataObjectPropertyValidator(ISolutionService solutionService) :
			base(solutionService, Common.Specific.NameErrors.Type)
		{

		}
	}
}
