using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Validator for global permissions
    /// </summary>
    public sealed class ErrorGlobalPermissionValidator : NameErrorValidator<GlobalPermission>
    {
        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="solutionService">Access to solution service</param>
        public ErrorGlobalPermissionValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type | NameErrors.AtSignAllowed)
        {
        }
    }
}
