/*
 * Gives export code a way to write permission checks. It extends the global permission list with
 * methods that take one or many secured objects, filtered by permission kinds. Each returns code
 * text: a comma-separated permission list, a rule attribute, or a forbidden exception or result.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    public interface IExportPermissionsContainer : IGlobalPermissions
    {
        /// <summary>
        /// types is a params array, so callers may pass any number of SecurityPermission values,
        /// including none.
        /// </summary>
        string GetPermissionsSplitByComma(ISecured obj, params SecurityPermission[] types);

        string GetRuleAttribute(ISecured obj, params SecurityPermission[] types);

        string ThrowInternalForbiddenException(ISecured secured, params SecurityPermission[] types);

        string GetInternalForbiddenResult(ISecured secured, params SecurityPermission[] types);

        string GetPermissionsSplitByComma(IEnumerable<ISecured> objs, params SecurityPermission[] types);

        string GetRuleAttribute(IEnumerable<ISecured> objs, params SecurityPermission[] types);

        string GetPermissionsSplitByComma(IEnumerable<Permission> permissions);

        /// <summary>
        /// Maps permissions to exports, each carrying a type, code name, display name, description
        /// and Guid.
        /// </summary>
        IEnumerable<IPermissionExport> GetPermissions(IEnumerable<Permission> permissions);

        UsedService PermissionService { get; }

        string ResolveExpression(IPermissionExpressionExport expression, bool includeVarInitialization = true);
    }

    public interface IPermissionExport
    {
        PermissionType Type { get; }

        string CodeName { get; }

        string DisplayName { get; }

        string Description { get; }

        Guid Guid { get; }
    }

    /// <summary>
    /// Input to ResolveExpression: the permissions to resolve and a variable name.
    /// </summary>
    public interface IPermissionExpressionExport
    {
        Permission[] Permissions { get; }

        string VariableName { get; }
    }
}
