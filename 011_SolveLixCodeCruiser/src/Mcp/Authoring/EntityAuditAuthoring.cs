/*
 * Reads and changes which fields and 1:N child entities of an entity are audited, and keeps the
 * module's SysAuditLog entity in place. Apply serves explicit tool calls and throws
 * McpToolException on bad input. ApplyFromGenerationDefinition serves generation definitions and
 * quietly skips or clears ineligible fields. Both paths rely on AuditEligibility for field
 * eligibility and on GetEligibleChildNames for children. Snapshot reads the resulting state back
 * out. Both replace helpers check every requested name before they change anything, so a failing
 * call leaves flags and child lists as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring
{
    internal static class EntityAuditAuthoring
    {
        /// <summary>
        /// A name equal to this once trimmed, such as " * ", selects every eligible field.
        /// </summary>
        public const string WildcardAllEligible = "*";

        public static bool CanConfigureAudit(DataObject entity)
        {
            // SysAuditLog is the audit store itself, so it can never be configured for audit. The
            // name check ignores case.
            return entity != null && !string.Equals(entity.Name, "SysAuditLog", StringComparison.OrdinalIgnoreCase);
        }

        public static IReadOnlyList<IPlainDataObjectProperty> GetEligibleFields(DataObject entity)
        {
            return entity.GetPlainProperties()
                .Where(AuditEligibility.IsEligible)
                .ToArray();
        }

        public static IReadOnlyList<string> GetEligibleChildNames(Module module, DataObject parent)
        {
            // A candidate qualifies when it is not the parent and not SysAuditLog, and it holds a
            // OneToMany relation pointing at the parent.
            return module.DataObjects
                .Where(child => child != parent)
                .Where(child => !string.Equals(child.Name, "SysAuditLog", StringComparison.OrdinalIgnoreCase))
                .Where(child => IsCompositionChild(child, parent))
                .Select(child => child.Name)
                .ToArray();
        }

        public static EntityAuditSnapshot Snapshot(Module module, DataObject entity)
        {
            IReadOnlyList<IPlainDataObjectProperty> eligibleFields = GetEligibleFields(entity);
            string[] fields = eligibleFields
                .Where(field => field.Audit)
                .Select(field => field.Name)
                .ToArray();

            IReadOnlyList<string> eligibleChildren = GetEligibleChildNames(module, entity);
            // Children are read as stored and only blank entries are dropped. They are not
            // rechecked against eligibleChildren, so an entry whose relation was later removed
            // still appears here.
            string[] children = entity.AuditChildren
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToArray();

            return new EntityAuditSnapshot(
                CanConfigureAudit(entity),
                AuditEligibility.HasAudit(entity),
                fields,
                children,
                eligibleFields.Select(field => field.Name).ToArray(),
                eligibleChildren);
        }

        public static EntityAuditResult Apply(
            Module module,
            DataObject entity,
            IReadOnlyCollection<string> auditFields,
            bool auditAllEligibleFields,
            IReadOnlyCollection<string> auditChildren)
        {
            if (!CanConfigureAudit(entity))
            {
                throw new McpToolException(
                    "AuditNotConfigurable",
                    "Audit cannot be configured on '" + entity.Name + "'.",
                    new { entityName = entity.Name });
            }

            // At least one of the three inputs must be given. An empty but non-null list counts as
            // given.
            if (auditFields == null && !auditAllEligibleFields && auditChildren == null)
            {
                throw new McpToolException("InvalidArguments", "Provide auditFields, auditAllEligibleFields, and/or auditChildren.");
            }

            // The flag or any "*" entry turns audit on for every eligible field and ignores the
            // other names. Ineligible fields, and eligible ones already on, are left as they are.
            if (auditAllEligibleFields || (auditFields != null && ContainsWildcard(auditFields)))
            {
                foreach (IPlainDataObjectProperty field in GetEligibleFields(entity))
                {
                    field.Audit = true;
                }
            }
            else if (auditFields != null)
            {
                // An explicit list replaces the selection. For example, ["Name"] turns on Name and
                // turns off every other eligible field, and an empty list turns all of them off.
                ReplaceFieldAudit(entity, auditFields);
            }

            // A null auditChildren leaves the stored child list unchanged, whereas an empty list
            // clears it.
            if (auditChildren != null)
            {
                ReplaceAuditChildren(module, entity, auditChildren);
            }

            // The log entity is ensured after every successful Apply, even when the call turned
            // all audit off.
            DataObject sysLog = EnsureSysAuditLog(module);
            EntityAuditSnapshot snapshot = Snapshot(module, entity);

            return new EntityAuditResult(
                entity.Name,
                snapshot.AuditFields,
                snapshot.AuditChildren,
                snapshot.HasAudit,
                sysLog != null);
        }

        public static void ApplyFromGenerationDefinition(Module module, DataObject entity, EntityDefinition definition)
        {
            if (!CanConfigureAudit(entity))
            {
                return;
            }

            // Explicit means a field list or the all-eligible flag was supplied. Only then does
            // the definition go through Apply. Otherwise the per-field Audit values are applied
            // one by one.
            bool explicitAudit = definition.AuditAllEligibleFields || definition.AuditFields != null;

            if (explicitAudit)
            {
                // Children are passed as null here and are handled further down, so a definition's
                // child list is applied in both branches.
                Apply(module, entity, FilterGenerationAuditFields(entity, definition.AuditFields), definition.AuditAllEligibleFields, null);
            }
            else
            {
                foreach (var fieldDefinition in definition.Fields)
                {
                    // Fields without an Audit value, or without a name, keep their current flag.
                    if (!fieldDefinition.Audit.HasValue || string.IsNullOrWhiteSpace(fieldDefinition.Name))
                    {
                        continue;
                    }

                    var field = entity
                        .GetPlainProperties()
                        .FirstOrDefault(item => string.Equals(item.Name, fieldDefinition.Name, StringComparison.OrdinalIgnoreCase));

                    if (field == null)
                    {
                        continue;
                    }

                    // A request to audit an ineligible field turns its audit off instead of
                    // throwing as SetFieldAudit would.
                    if (fieldDefinition.Audit.Value && !AuditEligibility.IsEligible(field))
                    {
                        field.Audit = false;
                        continue;
                    }

                    SetFieldAudit(field, fieldDefinition.Audit.Value);
                }
            }

            if (definition.AuditChildren != null)
            {
                ReplaceAuditChildren(module, entity, definition.AuditChildren);
            }

            // Unlike Apply, this path adds SysAuditLog only when the entity ends up with audit.
            if (AuditEligibility.HasAudit(entity))
            {
                EnsureSysAuditLog(module);
            }
        }

        private static IReadOnlyCollection<string> FilterGenerationAuditFields(DataObject entity, IReadOnlyCollection<string> auditFields)
        {
            if (auditFields == null)
            {
                return null;
            }

            // Names of known but ineligible fields are dropped, so Apply will not throw for them.
            // Blank names, wildcards and unknown names are kept. Apply then skips blanks, treats
            // wildcards as "all", and throws EntityFieldNotFound for unknown names.
            return auditFields
                .Where(name =>
                {
                    if (string.IsNullOrWhiteSpace(name) || IsWildcard(name))
                    {
                        return true;
                    }

                    var field = entity
                        .GetPlainProperties()
                        .FirstOrDefault(item => string.Equals(item.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));

                    return field == null || AuditEligibility.IsEligible(field);
                })
                .ToArray();
        }

        public static void SetFieldAudit(IPlainDataObjectProperty field, bool audit)
        {
            // Turning audit off is always allowed, whatever the field's eligibility.
            if (!audit)
            {
                field.Audit = false;
                return;
            }

            if (!AuditEligibility.IsEligible(field))
            {
                // The details tell the caller which of the two eligibility checks failed.
                throw new McpToolException(
                    "FieldNotEligibleForAudit",
                    "Field '" + field.Name + "' cannot be audited (secret name or file/binary type).",
                    new
                    {
                        fieldName = field.Name,
                        isSecret = AuditEligibility.IsSecretFieldByName(field.Name),
                        isBinaryOrFile = AuditEligibility.IsBinaryOrFileType(field.DataTypeKey)
                    });
            }

            field.Audit = true;
        }

        public static DataObject EnsureSysAuditLog(Module module)
        {
            // A null result from CreateIfMissing leads to a lookup of the existing entity, which
            // may also be null. Apply reports that through SysAuditLogPresent.
            DataObject created = SysAuditLogFactory.CreateIfMissing(module);

            if (created == null)
            {
                return SysAuditLogFactory.Find(module);
            }

            // The containment check avoids adding the entity twice if the factory has already put
            // it into the module.
            if (!module.DataObjects.Contains(created))
            {
                module.DataObjects.Add(created);
            }

            return created;
        }

        private static void ReplaceFieldAudit(DataObject entity, IReadOnlyCollection<string> auditFields)
        {
            var normalized = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (string name in auditFields)
            {
                // Blank entries and wildcards are skipped, so a list holding only these clears
                // every eligible field.
                if (string.IsNullOrWhiteSpace(name) || IsWildcard(name))
                {
                    continue;
                }

                string trimmedName = name.Trim();

                var field = entity
                    .GetPlainProperties()
                    .FirstOrDefault(item => string.Equals(item.Name, trimmedName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new McpToolException("EntityFieldNotFound", "Field '" + trimmedName + "' was not found.", new { entityName = entity.Name, fieldName = trimmedName });

                // For an ineligible field this call always throws FieldNotEligibleForAudit. It is
                // the only way this loop rejects such a name, and no flag has been changed at that
                // point.
                if (!AuditEligibility.IsEligible(field))
                {
                    SetFieldAudit(field, true);
                }

                // The field's own spelling is stored, so "name" and "Name" in the input count as
                // the same field.
                normalized.Add(field.Name);
            }

            // The second pass runs only after every name has passed. It rewrites every eligible
            // field, switching off those not listed.
            foreach (IPlainDataObjectProperty field in GetEligibleFields(entity))
            {
                field.Audit = normalized.Contains(field.Name);
            }
        }

        private static void ReplaceAuditChildren(Module module, DataObject parent, IReadOnlyCollection<string> auditChildren)
        {
            // Maps any casing of an eligible name to its stored spelling.
            var eligibleMap = GetEligibleChildNames(module, parent)
                .ToDictionary(name => name, name => name, StringComparer.OrdinalIgnoreCase);

            var normalized = new List<string>();

            foreach (string name in auditChildren)
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }

                string normalizedName = name.Trim();

                // An unknown name is reported in one of two ways. If the entity exists in the
                // module but is not a 1:N child, the code is AuditChildNotEligible; otherwise it
                // is EntityNotFound. The details list the eligible names either way.
                if (!eligibleMap.TryGetValue(normalizedName, out string canonical))
                {
                    bool exists = module.DataObjects.Any(item => string.Equals(item.Name, normalizedName, StringComparison.OrdinalIgnoreCase));

                    throw new McpToolException(
                        exists ? "AuditChildNotEligible" : "EntityNotFound",
                        exists
                            ? "'" + normalizedName + "' is not a 1:N child of '" + parent.Name + "'. Create the relation first, then set auditChildren."
                            : "Entity '" + normalizedName + "' was not found.",
                        new { entityName = parent.Name, childName = normalizedName, eligible = eligibleMap.Values.ToArray() });
                }

                // Keeps first-seen order and drops duplicates that differ only in case. For
                // example, [" orderLine", "OrderLine"] with "OrderLine" eligible gives
                // ["OrderLine"].
                if (!normalized.Contains(canonical, StringComparer.OrdinalIgnoreCase))
                {
                    normalized.Add(canonical);
                }
            }

            // The stored list is replaced only after all names passed, so a throw above leaves it
            // unchanged.
            parent.AuditChildren.Clear();
            parent.AuditChildren.AddRange(normalized);
        }

        private static bool IsCompositionChild(DataObject child, DataObject parent)
        {
            // A child matches when the parent is the same instance or has the same name ignoring
            // case. The name match covers relations that point at another instance of the same
            // entity.
            return child.Relations.Any(relation =>
                relation.Type == Data.Contracts.Common.RelationType.OneToMany &&
                (ReferenceEquals(relation.ParentEntity, parent) ||
                 (relation.ParentEntity != null && string.Equals(relation.ParentEntity.Name, parent.Name, StringComparison.OrdinalIgnoreCase))));
        }

        private static bool ContainsWildcard(IEnumerable<string> names)
        {
            return names.Any(IsWildcard);
        }

        private static bool IsWildcard(string name)
        {
            // The null-conditional call makes a null entry count as not a wildcard rather than
            // throwing.
            return string.Equals(name?.Trim(), WildcardAllEligible, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Get-only view of an entity's audit state, built by Snapshot. AuditFields lists eligible
    /// fields that have audit on, and EligibleAuditFields lists every eligible field.
    /// </summary>
    internal sealed class EntityAuditSnapshot
    {
        public EntityAuditSnapshot(
            bool canConfigure,
            bool hasAudit,
            IReadOnlyList<string> auditFields,
            IReadOnlyList<string> auditChildren,
            IReadOnlyList<string> eligibleAuditFields,
            IReadOnlyList<string> eligibleAuditChildren)
        {
            CanConfigure = canConfigure;
            HasAudit = hasAudit;
            AuditFields = auditFields;
            AuditChildren = auditChildren;
            EligibleAuditFields = eligibleAuditFields;
            EligibleAuditChildren = eligibleAuditChildren;
        }

        public bool CanConfigure { get; }

        public bool HasAudit { get; }

        public IReadOnlyList<string> AuditFields { get; }

        public IReadOnlyList<string> AuditChildren { get; }

        public IReadOnlyList<string> EligibleAuditFields { get; }

        public IReadOnlyList<string> EligibleAuditChildren { get; }
    }

    /// <summary>
    /// Outcome of Apply. HasAudit is read back from the entity after the change, and
    /// SysAuditLogPresent is true when the log entity was found or added.
    /// </summary>
    internal sealed class EntityAuditResult
    {
        public EntityAuditResult(
            string entityName,
            IReadOnlyList<string> auditFields,
            IReadOnlyList<string> auditChildren,
            bool hasAudit,
            bool sysAuditLogPresent)
        {
            EntityName = entityName;
            AuditFields = auditFields;
            AuditChildren = auditChildren;
            HasAudit = hasAudit;
            SysAuditLogPresent = sysAuditLogPresent;
        }

        public string EntityName { get; }

        public IReadOnlyList<string> AuditFields { get; }

        public IReadOnlyList<string> AuditChildren { get; }

        public bool HasAudit { get; }

        public bool SysAuditLogPresent { get; }
    }
}
