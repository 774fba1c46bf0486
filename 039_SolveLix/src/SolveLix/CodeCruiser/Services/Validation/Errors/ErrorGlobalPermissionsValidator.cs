/*
 * Checks that no two permissions in a global permissions set share a name by passing their names
 * to the base validator's duplicate-name check.
 */
using System.Linq;
using System.Linq.Expressions;
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Validator for global permissions
    /// </summary>
    public sealed class ErrorGlobalPermissionsValidator : ErrorValidator<GlobalPermissions>
    {
        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="solutionService">Access to solution service</param>
        public ErrorGlobalPermissionsValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            RuleFor(globalPermissions => globalPermissions)
                .Custom((globalPermissions, context) =>
                {
                    // The names are passed as a lazy projection of the permissions, and
                    // "permission" is given as the label for this kind of item.
                    ValidateDuplicateNames(globalPermissions.Permissions.Select(permission => permission.Name), "permission", context);
                });
        }
    }
}
