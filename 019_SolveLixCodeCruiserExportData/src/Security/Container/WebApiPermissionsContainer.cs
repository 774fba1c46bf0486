/*
 * Produces Web API authorization code text. Permissions resolve to DomainPermissions members, and
 * checks call Security.Authorize, switching to AuthorizeAny when an expression lists more than one
 * permission. The injected ISecurityService is named security.
 */
namespace SolveLix.CodeCruiser.Export.Data.Security.Container
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Security;

    public sealed class WebApiPermissionsContainer : ExportPermissionsContainer
    {
        public WebApiPermissionsContainer(PermissionsContainer container)
            : base(container)
        {
        }

        public override UsedService PermissionService => new UsedService("{0}.WebAPI.Contracts", "ISecurityService", "security", false);

        /// <summary>
        /// E.g. two permissions with variable canEdit give "var canEdit =
        /// Security.AuthorizeAny(...);", with the argument list coming from the base class's
        /// GetPermissionsSplitByComma. Without variable initialization only the call statement is
        /// returned.
        /// </summary>
        public override string ResolveExpression(IPermissionExpressionExport expression, bool includeVarInitialization = true)
        {
            string many = expression.Permissions.Length > 1 ? "Any" : string.Empty;
            string code = $"Security.Authorize{many}({GetPermissionsSplitByComma(expression.Permissions)});";
            if (!includeVarInitialization)
                return code;

            return $"var {expression.VariableName} = {code}";
        }

        protected override string ResolvePermission(PermissionExport permission)
        {
            return $"DomainPermissions.{permission.CodeName}";
        }
    }
}
