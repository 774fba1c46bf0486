/*
 * Turns a wrapped PermissionsContainer into generated authorization code text. Permissions come
 * either from plain Permission lists or from ISecured items asked for given SecurityPermission
 * kinds. They are mapped to PermissionExport entries and rendered through the subclass's
 * ResolvePermission into comma lists, [Authorization(...)] attributes or
 * if(!Security.Authorize...) guards. Guards and attributes become empty strings when no permission
 * is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Security;

namespace SolveLix.CodeCruiser.Export.Data.Security.Container
{
    public abstract class ExportPermissionsContainer : IExportPermissionsContainer, IGlobalPermissions
    {
        /// <summary>
        /// Lookup that Size, Permissions, PublicPermissions and GlobalPermissions pass straight
        /// through to.
        /// </summary>
        private readonly PermissionsContainer _container;

        protected ExportPermissionsContainer(PermissionsContainer _container)
        {
            this._container = _container;
        }

        public abstract UsedService PermissionService { get; }

        public int Size => _container.Size;

        public IEnumerable<PermissionExport> Permissions => _container.Permissions;
        public IEnumerable<PermissionExport> PublicPermissions => _container.PublicPermissions;
        public IReadOnlyCollection<GlobalPermission> GlobalPermissions => _container.GlobalPermissions;
        public abstract string ResolveExpression(IPermissionExpressionExport expression, bool includeVarInitialization = true);

        public string GetPermissionsSplitByComma(IEnumerable<Permission> permissions)
        {
            return GetPermissionsSplitByComma(GetPermissions(permissions));
        }

        IEnumerable<IPermissionExport> IExportPermissionsContainer.GetPermissions(IEnumerable<Permission> permissions)
        {
            return GetPermissions(permissions);
        }

        public IEnumerable<PermissionExport> GetPermissions(IEnumerable<Permission> permissions)
        {
            // Permissions absent from the container are dropped before indexing, so unknown
            // entries are skipped rather than thrown on; input order is kept.
            return permissions.Where(_container.Contains).Select(permission => _container[permission]);
        }

        private IEnumerable<PermissionExport> GetPermissions(IEnumerable<ISecured> securities, params SecurityPermission[] types)
        {
            // Walks each secured item and, within it, each requested kind in order; a null item or
            // null holder yields a null permission. Two items and two kinds give up to four
            // results, with duplicates kept.
            return securities.SelectMany(secured => GetPermissionExports(types.Select(t => secured?.ResolvePermissionHolder(t)?.Permission)));
        }

        private IEnumerable<PermissionExport> GetPermissionExports(IEnumerable<Permission> permissions)
        {
            // Every permission passing the filter must be a container key, since the dictionary
            // indexer throws KeyNotFoundException otherwise.
            return permissions.Where(PermissionExtensions.IsActiveFunctionalType).Select(permission => _container[permission]);
        }

        protected abstract string ResolvePermission(PermissionExport permission);

        private string GetPermissionsSplitByComma(IEnumerable<PermissionExport> permissions)
        {
            // Null exports are skipped, so no empty slot appears between commas; no permissions
            // give an empty string.
            return string.Join(", ", permissions.Where(p => p != null).Select(ResolvePermission));
        }

        public string GetPermissionsSplitByComma(ISecured security, params SecurityPermission[] types)
        {
            return GetPermissionsSplitByComma(new[] { security }, types);
        }

        public string ThrowInternalForbiddenException(ISecured secured, params SecurityPermission[] types)
        {
            // The method group binds to the static overload below, so the thrown message is built
            // from the same admitted list the guard checks.
            return GetNotConditionWebApi(secured, ThrowInternalForbiddenException, types);
        }

        public string GetInternalForbiddenResult(ISecured secured, params SecurityPermission[] types)
        {
            return GetNotConditionWebApi(secured, GetInternalForbiddenResult, types);
        }

        private static string GetInternalForbiddenResult(IEnumerable<PermissionExport> permissions)
        {
            // Each entry reads DisplayName(CodeName), using CodeName for both parts when
            // DisplayName is null, e.g. Edit(Edit).
            var str = string.Join(", ", permissions.Select(p => (p.DisplayName ?? p.CodeName) + "(" + p.CodeName + ")").ToArray());
            // Doubling quotes keeps the text valid inside the verbatim literal: a"b becomes a""b.
            return $"return InternalForbidden(@\"{str.Replace("\"", "\"\"")}\");";
        }

        private static string ThrowInternalForbiddenException(IEnumerable<PermissionExport> permissions)
        {
            var str = string.Join(", ", permissions.Select(p => (p.DisplayName ?? p.CodeName) + "(" + p.CodeName + ")").ToArray());
            return $"ThrowInternalForbiddenException(@\"{str.Replace("\"", "\"\"")}\");";
        }

        private string GetNotConditionWebApi(ISecured secured, Func<IReadOnlyCollection<PermissionExport>, string> trueBodyFunc, params SecurityPermission[] types)
        {
            // Materialized once so the message body and the condition use the same list.
            var admitted = GetPermissions(new[] { secured }, types).ToList();
            return GetNotConditionWebApi(admitted, trueBodyFunc.Invoke(admitted));
        }

        private string GetNotConditionWebApi(IEnumerable<ISecured> secured, string trueBody, params SecurityPermission[] types)
        {
            var admitted = GetPermissions(secured, types).ToList();   
            return GetNotConditionWebApi(admitted, trueBody);
        }

        private string GetNotConditionWebApi(IReadOnlyList<PermissionExport> permissions, string trueBody)
        {
            switch (permissions.Count)
            {
                // No permission means no guard at all, so an item with nothing resolved emits
                // nothing.
                case 0: return string.Empty;
                case 1: return "if(!Security.Authorize(" + ResolvePermission(permissions[0]) + ")){ " + trueBody + " }";
                default:
                {
                    return "if(!Security.AuthorizeAny(" + GetPermissionsSplitByComma(permissions) + ")){ " + trueBody + " }";
                }
            }
        }

        public string GetPermissionsSplitByComma(IEnumerable<ISecured> security, params SecurityPermission[] types)
        {
            var permissions = GetPermissions(security, types);
            return GetPermissionsSplitByComma(permissions);
        }

        public string GetRuleAttribute(IEnumerable<ISecured> security, params SecurityPermission[] types)
        {
            var permissions = GetPermissionsSplitByComma(security, types);
            // Omitted entirely when nothing resolves; otherwise it reads, e.g., [Authorization(a,
            // b)].
            return string.IsNullOrEmpty(permissions) ? string.Empty : $"[Authorization({permissions})]";
        }

        public string GetRuleAttribute(ISecured obj, params SecurityPermission[] types)
        {
            // A null object gives an empty string without any lookup.
            return obj == null ? string.Empty : GetRuleAttribute(new[] { obj }, types);
        }
    }
}
