/*
 * Chooses a group name for an entity being added to a module, reading the module without changing
 * it. ResolveEntityGroup tries these sources in order and stops at the first usable one: an
 * explicit non-generic requested group, then groups of entities already related to it in the
 * module, then groups of entities linked to it by relations in the same batch, then a
 * name-similarity match against existing screen and domain groups. If none of those applies, it
 * builds a new name from the entity's leading PascalCase words, but only when the module already
 * has non-generic groups; otherwise it returns the requested name or "Main". Placeholder names and
 * blank input count as "no choice" at every step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
    internal static class IncrementalScreenGroupResolver
    {
        /// <summary>
        /// Case-insensitive set of placeholder names; a group named with any of these is treated as
        /// ungrouped throughout the class.
        /// </summary>
        private static readonly HashSet<string> GenericDefaultGroups = new(StringComparer.OrdinalIgnoreCase)
        {
            "Main",
            "General",
            "Default",
            "Common"
        };

        /// <summary>
        /// Null, empty and whitespace-only names also count as generic, so callers need no separate
        /// null check; surrounding spaces are ignored.
        /// </summary>
        public static bool IsGenericDefaultGroup(string? name)
            => string.IsNullOrWhiteSpace(name) || GenericDefaultGroups.Contains(name.Trim());

        public static string ResolveEntityGroup(Module module, string entityName, string? requestedGroup, string? displayName, IReadOnlyList<RelationDefinition>? batchRelations = null)
        {
            // The null-forgiving operator holds because IsGenericDefaultGroup returns true for
            // null.
            if (!IsGenericDefaultGroup(requestedGroup))
                return requestedGroup!.Trim();

            var inferredFromRelations = InferFromExistingRelations(module, entityName);
            if (!string.IsNullOrWhiteSpace(inferredFromRelations))
                return inferredFromRelations;

            if (batchRelations?.Count > 0)
            {
                var inferredFromBatch = InferFromBatchRelations(module, entityName, batchRelations);
                if (!string.IsNullOrWhiteSpace(inferredFromBatch))
                    return inferredFromBatch;
            }

            var inferredFromGroups = MatchExistingGroup(module, entityName);
            if (!string.IsNullOrWhiteSpace(inferredFromGroups))
                return inferredFromGroups;

            // Inventing a name only happens when the module already has real grouping; for
            // "OrderLine" in a module with a "Billing" group this returns "OrderLine".
            if (HasMeaningfulExistingStructure(module))
                return InferNewGroupName(entityName);

            // At this point a non-blank requestedGroup can only be a generic name, so " default "
            // comes back as "default".
            if (!string.IsNullOrWhiteSpace(requestedGroup))
                return requestedGroup.Trim();

            return "Main";
        }

        /// <summary>
        /// Keeps the entity's current group when it is non-generic; otherwise resolves again
        /// without batch relations, passing the generic or null name as the requested group.
        /// </summary>
        public static string? ResolveScreenGroupForEntity(Module module, SolveLix.CodeCruiser.Data.Contracts.DataObjects.IDataObject entity)
        {
            var currentGroup = entity.DomainGroup?.Name;
            if (!IsGenericDefaultGroup(currentGroup))
                return currentGroup;

            return ResolveEntityGroup(module, entity.Name, currentGroup, entity.DisplayName);
        }

        /// <summary>
        /// Decides whether the module shows deliberate grouping: any non-generic screen group,
        /// domain group, or non-system entity group is enough.
        /// </summary>
        private static bool HasMeaningfulExistingStructure(Module module)
        {
            if (module.ScreenGroups.Any(group => !IsGenericDefaultGroup(group.Name)))
                return true;

            if (module.DomainEntityGroups.Groups.Any(group => !IsGenericDefaultGroup(group.Name)))
                return true;

            return module.DataObjects.Any(entity => !entity.IsSystem
                && entity.DomainGroup is not null
                && !IsGenericDefaultGroup(entity.DomainGroup.Name));
        }

        /// <summary>
        /// Returns the first non-generic group found, in iteration order, or null when the entity
        /// is absent from the module.
        /// </summary>
        private static string? InferFromExistingRelations(Module module, string entityName)
        {
            var current = module.DataObjects.FirstOrDefault(item => string.Equals(item.Name, entityName, StringComparison.OrdinalIgnoreCase));
            if (current is null)
                return null;

            foreach (var relation in current.Relations)
            {
                // Tries the parent end before the child end; either end may be the entity itself,
                // so its own group can be returned here.
                var groupName = GetNonDefaultGroupName(relation.ParentEntity) ?? GetNonDefaultGroupName(relation.ChildEntity);
                if (!string.IsNullOrWhiteSpace(groupName))
                    return groupName;
            }

            // Second pass covers relations stored on other entities that point at this one, by
            // name on either side.
            foreach (var entity in module.DataObjects.Where(item => !item.IsSystem))
            {
                foreach (var relation in entity.Relations)
                {
                    if (!string.Equals(relation.ChildEntity?.Name, entityName, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(relation.ParentEntity?.Name, entityName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // For a self-relation both names match and the parent end, the entity itself,
                    // is chosen.
                    var related = string.Equals(relation.ChildEntity?.Name, entityName, StringComparison.OrdinalIgnoreCase)
                        ? relation.ParentEntity
                        : relation.ChildEntity;

                    var groupName = GetNonDefaultGroupName(related);
                    if (!string.IsNullOrWhiteSpace(groupName))
                        return groupName;
                }
            }

            return null;
        }

        /// <summary>
        /// Batch relations name entities by string; a related name with no matching module entity
        /// gives a null entity and thus a null group, so that relation is skipped.
        /// </summary>
        private static string? InferFromBatchRelations(Module module, string entityName, IReadOnlyList<RelationDefinition> batchRelations)
        {
            foreach (var relation in batchRelations)
            {
                string? relatedEntityName = null;

                if (string.Equals(relation.ChildEntity, entityName, StringComparison.OrdinalIgnoreCase))
                {
                    relatedEntityName = relation.ParentEntity;
                }
                else if (string.Equals(relation.ParentEntity, entityName, StringComparison.OrdinalIgnoreCase))
                {
                    relatedEntityName = relation.ChildEntity;
                }

                if (string.IsNullOrWhiteSpace(relatedEntityName))
                    continue;

                var related = module.DataObjects.FirstOrDefault(item => string.Equals(item.Name, relatedEntityName, StringComparison.OrdinalIgnoreCase));
                var groupName = GetNonDefaultGroupName(related);
                if (!string.IsNullOrWhiteSpace(groupName))
                    return groupName;
            }

            return null;
        }

        private static string? GetNonDefaultGroupName(SolveLix.CodeCruiser.Data.Contracts.DataObjects.IDataObject? entity)
        {
            var groupName = entity?.DomainGroup?.Name;
            return IsGenericDefaultGroup(groupName) ? null : groupName;
        }

        /// <summary>
        /// Ties keep the earlier candidate because the score must strictly exceed the best so far,
        /// so screen groups win over domain groups at equal score; a best score below 2 yields no
        /// match.
        /// </summary>
        private static string? MatchExistingGroup(Module module, string entityName)
        {
            var tokens = SplitPascalCase(entityName);
            if (tokens.Count == 0)
                return null;

            string? bestGroup = null;
            var bestScore = 0;

            foreach (var candidate in CollectGroupCandidates(module))
            {
                if (IsGenericDefaultGroup(candidate.GroupName))
                    continue;

                var score = ScoreGroupMatch(candidate.GroupName, candidate.MemberNames, entityName, tokens);
                if (score <= bestScore)
                    continue;

                bestScore = score;
                bestGroup = candidate.GroupName;
            }

            return bestScore >= 2 ? bestGroup : null;
        }

        /// <summary>
        /// Example for entity "OrderLine" (tokens "Order", "Line") and group "Order" with member
        /// "OrderHeader": prefix +3, first-token prefix +2, member sharing the first token +2,
        /// exact first-token match +1, total 8. A group "Orders" scores only 2 via the first-token
        /// prefix test, which still meets the threshold.
        /// </summary>
        private static int ScoreGroupMatch(string groupName, IReadOnlyList<string> memberNames, string entityName, IReadOnlyList<string> entityTokens)
        {
            var score = 0;

            if (entityName.StartsWith(groupName, StringComparison.OrdinalIgnoreCase))
                score += 3;

            if (groupName.StartsWith(entityTokens[0], StringComparison.OrdinalIgnoreCase) ||
                entityTokens[0].StartsWith(groupName, StringComparison.OrdinalIgnoreCase))
            {
                score += 2;
            }

            // Only one member can add points; the loop stops at the first member whose first token
            // matches.
            foreach (var memberName in memberNames)
            {
                var memberTokens = SplitPascalCase(memberName);
                if (memberTokens.Count > 0 && string.Equals(memberTokens[0], entityTokens[0], StringComparison.OrdinalIgnoreCase))
                {
                    score += 2;
                    break;
                }
            }

            if (string.Equals(groupName, entityTokens[0], StringComparison.OrdinalIgnoreCase))
                score += 1;

            return score;
        }

        /// <summary>
        /// Screen groups list their screen names; domain groups list the names of entities whose
        /// group matches case-insensitively. The same group name can therefore appear twice, once
        /// from each source.
        /// </summary>
        private static IEnumerable<(string GroupName, IReadOnlyList<string> MemberNames)> CollectGroupCandidates(Module module)
        {
            foreach (var group in module.ScreenGroups)
            {
                yield return (
                    group.Name,
                    group.Screens.Select(screen => screen.Name).ToArray());
            }

            foreach (var group in module.DomainEntityGroups.Groups)
            {
                var members = module.DataObjects
                    .Where(entity => entity.DomainGroup is not null && string.Equals(entity.DomainGroup.Name, group.Name, StringComparison.OrdinalIgnoreCase))
                    .Select(entity => entity.Name)
                    .ToArray();

                yield return (group.Name, members);
            }
        }

        /// <summary>
        /// "OrderLineItem" becomes "OrderLine" and "Customer" stays "Customer"; "Domain" is
        /// returned only for a blank name.
        /// </summary>
        private static string InferNewGroupName(string entityName)
        {
            var tokens = SplitPascalCase(entityName);
            if (tokens.Count == 0)
                return "Domain";

            if (tokens.Count >= 2)
                return tokens[0] + tokens[1];

            return tokens[0];
        }

        /// <summary>
        /// Starts a new token before each uppercase letter after the first character, so
        /// "orderLine" gives "order", "Line" and "HTMLPage" gives "H", "T", "M", "L", "Page".
        /// Digits and lowercase letters stay in the current token.
        /// </summary>
        private static IReadOnlyList<string> SplitPascalCase(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return Array.Empty<string>();

            var tokens = new List<string>();
            var current = new StringBuilder();

            foreach (var ch in value)
            {
                if (current.Length > 0 && char.IsUpper(ch))
                {
                    tokens.Add(current.ToString());
                    current.Clear();
                }

                current.Append(ch);
            }

            if (current.Length > 0)
                tokens.Add(current.ToString());

            return tokens;
        }
    }
}
