/*
 * Builds a fixed snapshot of an object's permission holders for export. Create collects the
 * holders once. Each holder whose permission comes from the parent is replaced by the holder the
 * secured object resolves for that type. GetPermissionHolders returns the snapshot unchanged.
 * Reading or writing additional database mappings is not supported and throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    public class SecurityObjectExport : SecurityObjectBase
    {
        readonly List<IPermissionHolder> _holders;

        public static ISecurityObject Create(ISecured secured)
        {
            // ToList runs the iterator at once, so later changes to the object's security do not
            // alter the export.
            return new SecurityObjectExport(GetHolders(secured).ToList());
        }

        static IEnumerable<IPermissionHolder> GetHolders(ISecured secured)
        {
            // A null argument, or an object with no security, yields an empty holder list.
            if (secured?.Security == null)
            {
                yield break;
            }

            foreach (IPermissionHolder holder in secured.Security.GetPermissionHolders())
            {
                // For a FromParent permission the resolved holder for the same type is emitted in
                // place of the holder itself, so each type appears once.
                if (holder.Permission.FunctionalType == PermissionFunctionalType.FromParent)
                {
                    yield return secured.ResolvePermissionHolder(holder.Type);
                }
                else
                {
                    yield return holder;
                }
            }
        }

        /// <summary>
        /// Private, so instances come only from Create with an already materialized list.
        /// </summary>
        SecurityObjectExport(List<IPermissionHolder> holders)
        {
            _holders = holders;
        }

        public override IEnumerable<IPermissionHolder> GetPermissionHolders()
        {
            return _holders;
        }

        public override IEnumerable<KeyValuePair<string, Guid>> GetAdditionalDbMappings()
        {
            throw new NotSupportedException();
        }

        public override void SetAdditionalDbMappings(List<KeyValuePair<string, Guid>> mappings)
        {
            throw new NotSupportedException();
        }
    }

}
