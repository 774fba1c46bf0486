/*
 * Builds expression links for a module's global contexts and, when its flag is set, for its global
 * permissions. GetLinks and GetTypedLinks share the context selection. Only GetLinks adds the
 * permissions link, which is labelled through ResolvePermissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data
{
    public class GlobalExpressionLinksManager : IGlobalExpressionLinksManager
    {
        public GlobalExpressionLinksManager(Module module)
        {
            this.Module = module;
        }

        private Module Module { get; set; }

        public IEnumerable<ExpressionLink> GetLinks(GlobalExpressionLinks links)
        {
            IEnumerable<ExpressionLink> result = GlobalContexts(links);

            // Union appends the permissions link, drops duplicates, and is evaluated lazily.
            if (links.HasFlag(GlobalExpressionLinks.Permissions))
            {
                result = result.Union(Links.GetPermissionsLink(Module.GlobalPermissions, permissions => ResolvePermissions(permissions), null).Yield(true));
            }

            return result;
        }

        public IEnumerable<TypedExpressionLink> GetTypedLinks(GlobalExpressionLinks links)
        {
            return GlobalContexts(links);
        }

        private IEnumerable<TypedExpressionLink> GlobalContexts(GlobalExpressionLinks links)
        {
            // If both context flags are set, the GlobalContexts flag wins and the client variant
            // is ignored.
            if (links.HasFlag(GlobalExpressionLinks.GlobalContexts))
            {
                return Links.GetContextLinks(Module.GetGlobalContexts(false));
            }
            else if (links.HasFlag(GlobalExpressionLinks.GlobalContextsForClient))
            {
                return Links.GetContextLinks(Module.GetGlobalContexts(true));
            }
            return Array.Empty<TypedExpressionLink>();
        }

        protected virtual string ResolvePermissions(Permission[] permissions)
        {
            // Each permission is matched to the module's global permission with the same Guid, and
            // unmatched ones are dropped. Two permissions where only one, named "Read", is known
            // give "PERMISSIONS(Read)", and null gives "PERMISSIONS()".
            var names = permissions == null ? Array.Empty<string>().AsEnumerable() :
                permissions.Select(p => Module.GlobalPermissions.Permissions.FirstOrDefault(gp => gp.Guid == p.Guid)).Where(p => p != null).Select(p => p.Name);

            return $"PERMISSIONS({string.Join(",", names)})";
        }
    }
}
