/*
 * Produces Windows client authorization code text in the same shape as the Web API container.
 * Permissions resolve to PublicDomainPermissions members, and the injected service is
 * IDomainSecurityService named security.
 */
namespace SolveLix.CodeCruiser.Export.Data.Security.Container
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Security;

    public sealed class WinClientPermissionsContainer : ExportPermissionsContainer
    {
        public WinClientPermissionsContainer(PermissionsContainer container)
            : base(container)
        {
        }

        protected override string ResolvePermission(PermissionExport permission)
        {
            return "PublicDomainPermissions." + permission.CodeName;
        }

        public override UsedService PermissionService => new UsedService("{0}.Common", "IDomainSecurityService", "security", false);

        /// <summary>
        /// Zero or one permission gives "Security.Authorize(...);", and more than one gives
        /// "Security.AuthorizeAny(...);". With includeVarInitialization the call is assigned to the
        /// expression's VariableName, e.g. "var allowed = Security.Authorize(...);".
        /// </summary>
        public override string ResolveExpression(IPermissionExpressionExport expression, bool includeVarInitialization = true)
        {
            string many = expression.Permissions.Length > 1 ? "Any" : string.Empty;
            string code = "Security.Authorize" + many + "(" + GetPermissionsSplitByComma(expression.Permissions) + ");";
            if (!includeVarInitialization)
                return code;

            return "var " + expression.VariableName + " = " + code;
        }
    }
}
