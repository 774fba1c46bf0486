/*
 * Renders permission checks as script text that calls a security object, naming each permission as
 * a camel-cased member of domainPermissions.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.Common;
using SolveLix.CodeCruiser.Export.Data.Security;

namespace SolveLix.CodeCruiser.Export.Data.Security.Container
{
    public sealed class WebAngularPermissionsContainer : ExportPermissionsContainer
    {
        public WebAngularPermissionsContainer(PermissionsContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Each read returns a new instance.
        /// </summary>
        public override UsedService PermissionService => new UsedService(string.Empty, string.Empty, "securityService");

        public override string ResolveExpression(IPermissionExpressionExport expression, bool includeVarInitialization = true)
        {
            // Any is appended only when the expression lists more than one permission: two
            // permissions with VariableName canEdit give var canEdit =
            // this.security.AuthorizeAny(domainPermissions.x, domainPermissions.y);
            var isMany = expression.Permissions.Length > 1;
            var enumerable = isMany ? "Any" : string.Empty;

            var authorize = $"this.security.Authorize{enumerable}({GetPermissionsSplitByComma(expression.Permissions)});";
            return includeVarInitialization ? $"var {expression.VariableName} = {authorize}" : authorize;
        }

        protected override string ResolvePermission(PermissionExport permission)
        {
            return $"domainPermissions.{NameNormalization.ToCamelCase(permission.CodeName)}";
        }
    }
}
