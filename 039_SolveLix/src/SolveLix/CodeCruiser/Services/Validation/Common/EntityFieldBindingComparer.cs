/*
 * Decides whether a bound entity field matches any field in a scope, even when different object
 * instances stand for the same field. Candidates are tried in order. Each is checked by reference
 * identity, then by identity or Guid of the path leaves, then by Guid of the fields themselves,
 * and finally, if allowed, by exact name.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
namespace SolveLix.CodeCruiser.Services.Validation.Common
{
    internal static class EntityFieldBindingComparer
    {
        /// <summary>
        /// Extension over a field sequence. It returns false for a null bound field or an empty
        /// scope, and true at the first candidate that matches.
        /// </summary>
        public static bool Matches(this IEnumerable<IEntityField> scope, IEntityField boundField, bool allowNameFallbackWithinScope)
        {
            if (boundField is null) return false;
            foreach (var candidate in scope) if (CandidateMatchesBound(candidate, boundField, allowNameFallbackWithinScope)) return true;
            return false;
        }
        private static bool CandidateMatchesBound(IEntityField candidate, IEntityField bound, bool allowNameFallbackWithinScope)
        {
            if (ReferenceEquals(candidate, bound)) return true;
            var candLeaf = GetPathLeafOrSelf(candidate);
            var boundLeaf = GetPathLeafOrSelf(bound);
            // Leaves are compared only when both sides yield one. GetPathLeafOrSelf returns the
            // field itself unless it is a path property whose leaf is a plain data-object
            // property.
            if (candLeaf is not null && boundLeaf is not null)
            {
                if (ReferenceEquals(candLeaf, boundLeaf)) return true;
                var candG = FieldGuid(candLeaf);
                var boundG = FieldGuid(boundLeaf);
                // Guid.Empty on either side never matches, so fields that are not EntityField
                // instances cannot match by Guid.
                if (candG != Guid.Empty && boundG != Guid.Empty && candG == boundG) return true;
            }
            var cg = FieldGuid(candidate);
            var bg = FieldGuid(bound);
            if (cg != Guid.Empty && bg != Guid.Empty && cg == bg) return true;
            // The name fallback is ordinal and case-sensitive, so "Id" does not match "ID".
            return allowNameFallbackWithinScope && string.Equals(candidate.Name, bound.Name, StringComparison.Ordinal);
        }
        private static Guid FieldGuid(IEntityField field)
        {
            return field is not EntityField entityField ? Guid.Empty : entityField.Guid;
        }
        private static IEntityField? GetPathLeafOrSelf(IEntityField field)
        {
            // A path property without a plain leaf falls back to the path property itself.
            return field is not PathDataQueryProperty pathField || pathField.DataObjectProperty is not IPlainDataObjectProperty leaf ? field : leaf;
        }
    }
}
