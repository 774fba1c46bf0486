using FluentValidation;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using IModule = SolveLix.CodeCruiser.Data.Contracts.Solution.IModule;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Custom validator class
    /// </summary>
    public sealed class ErrorCustomTypeValidator
        : NameErrorValidator<CustomType>
    {
        #region Constructor(s)

        /// <summary>
        /// Custom constructor
        /// </summary>
        public ErrorCustomTypeValidator(ISolutionService solutionService)
            : base(solutionService,
                NameErrors.Type | NameErrors.Filename)
        {
        }

        #endregion
    }
}
