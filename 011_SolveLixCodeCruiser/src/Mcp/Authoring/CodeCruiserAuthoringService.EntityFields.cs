/*
 * Adds plain fields to module entities and turns existing fields into lookup foreign keys, either
 * one at a time or in a batch. AddEntityField normalizes the name and then takes one of several
 * paths. A relation-typed datatype goes through EnsureEntityRelationField, a foreign-key-shaped
 * name without one goes to the relation helper, an existing field is reused, and otherwise a new
 * field is built. ConvertFieldToLookup resolves the legacy field by name or caption and reuses or
 * creates a dictionary entity. It then removes the legacy field and its wizard controls, creates
 * the relation, rebinds wizards to a combo box and repairs the primary query. All work mutates the
 * passed Module in place.
 */
using System.Text;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// Returns the field that now represents the request, which may be a foreign key, an existing
    /// field or a new one; the optional audit flag is applied on every return path.
    /// </summary>
    public PlainDataObjectProperty AddEntityField(
        Module module,
        DataObject entity,
        string name,
        string datatype,
        bool required,
        bool? nullable = null,
        string? displayName = null,
        string? domainType = null,
        bool? audit = null)
    {
        // Normalizing comes first so the entity-name clash check and the duplicate lookup both
        // compare against the final name.
        name = McpArtifactNamingRules.NormalizeFieldIdentifierName(name);
        McpArtifactNamingRules.RequireAsciiIdentifier(name, "field.name");

        // A field named like its own entity (case-insensitive) is renamed; the set of current
        // property names lets the helper pick a name that doesn't collide.
        if (string.Equals(name, entity.Name, StringComparison.OrdinalIgnoreCase))
        {
            name = McpEntityRelationAuthoring.RenameFieldThatMatchesEntity(
                entity.Name,
                name,
                datatype,
                displayName,
                entity.Properties.Select(property => property.Name).ToHashSet(StringComparer.OrdinalIgnoreCase));
        }

        if (McpEntityRelationAuthoring.TryParseEntityRelationDatatype(datatype, out var relatedEntityName))
        {
            // A name already shaped like a foreign key is kept; otherwise one is derived, e.g.
            // related entity "Customer" gives "CustomerId".
            var relationFieldName = McpEntityRelationAuthoring.IsForeignKeyFieldName(name)
                ? name
                : $"{relatedEntityName}Id";
            var relationField = EnsureEntityRelationField(
                module,
                entity,
                relatedEntityName,
                relationFieldName,
                required,
                displayName);
            ApplyOptionalFieldAudit(module, relationField, audit);
            return relationField;
        }

        // A foreign-key-shaped name that arrived without a relation datatype is handed to the
        // relation helper before any plain field is looked up or created.
        if (McpEntityRelationAuthoring.IsForeignKeyFieldName(name))
        {
            McpEntityRelationAuthoring.ThrowForeignKeyRequiresRelation(
                name,
                entity.Name,
                module);
        }

        // Duplicates are matched case-insensitively and returned as they are: datatype, required,
        // displayName and domainType are not applied to them, only audit.
        var existingField = entity.GetPlainProperties()
            .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existingField is not null)
        {
            ApplyOptionalFieldAudit(module, existingField, audit);
            return existingField;
        }

        // The enum is ensured before the datatype is resolved against the module.
        EnsureEnumForDatatype(module, datatype);

        // The field is configured fully before it is added to entity.Properties.
        var field = (PlainDataObjectProperty)entity.CreatePlainProperty(name);
        field.SpecialDataType = McpDataTypeResolver.Resolve(module, datatype);
        McpDatabaseFieldMapper.Apply(module, field);
        field.RequiredValidationRule.IsEnabled = required;
        field.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, name);

        // An unknown or missing domainType is ignored; Secondary is used only when the field has no
        // domain type yet.
        if (Enum.TryParse<DomainFieldType>(domainType ?? string.Empty, true, out var parsed))
        {
            field.DomainType = parsed;
        }
        else if (field.DomainType == DomainFieldType.Unknown)
        {
            field.DomainType = DomainFieldType.Secondary;
        }

        entity.Properties.Add(field);
        ApplyOptionalFieldAudit(module, field, audit);
        return field;
    }

    /// <summary>
    /// A null audit leaves the field untouched. For true on an ineligible field, Audit is forced to
    /// false and no audit log is ensured. True on an eligible field sets audit and ensures
    /// SysAuditLog. False clears audit through SetFieldAudit.
    /// </summary>
    private static void ApplyOptionalFieldAudit(
        Module module,
        SolveLix.CodeCruiser.Data.Contracts.DataObjects.IPlainDataObjectProperty field,
        bool? audit)
    {
        if (!audit.HasValue)
        {
            return;
        }

        if (audit.Value
            && !SolveLix.CodeCruiser.Data.Contracts.DataObjects.AuditEligibility.IsEligible(field))
        {
            field.Audit = false;
            return;
        }

        EntityAuditAuthoring.SetFieldAudit(field, audit.Value);
        if (audit.Value)
        {
            EntityAuditAuthoring.EnsureSysAuditLog(module);
        }
    }

    /// <summary>
    /// Links childFieldName on the child to the parent's "Id". It creates the relation when none
    /// uses that foreign key yet; otherwise it only ensures navigation properties on the first
    /// matching relation.
    /// </summary>
    public PlainDataObjectProperty EnsureEntityRelationField(
        Module module,
        DataObject childEntity,
        string parentEntityName,
        string childFieldName,
        bool required,
        string? displayName = null)
    {
        // The parent must exist before any relation work, so an unknown name throws
        // RelationEntityNotFound and nothing is changed.
        if (McpEntityRelationAuthoring.FindEntity(module, parentEntityName) is null)
        {
            throw new McpToolException(
                "RelationEntityNotFound",
                $"Cannot create relation to unknown entity '{parentEntityName}'.",
                new { parent = parentEntityName, child = childEntity.Name, childField = childFieldName });
        }

        if (!McpEntityRelationAuthoring.HasRelationForForeignKey(childEntity, childFieldName))
        {
            _ = CreateRelation(
                module,
                parentEntityName,
                childEntity.Name,
                "Id",
                childFieldName,
                true,
                true);
        }
        else
        {
            McpEntityRelationAuthoring.EnsureRelationNavigationProperties(
                childEntity.Relations.First(relation => relation.Fields.Any(
                    field => string.Equals(field.ChildField?.Name, childFieldName, StringComparison.OrdinalIgnoreCase))));
        }

        // After either branch, the foreign key must exist as a plain property on the child; if
        // not, RelationFieldNotFound is thrown.
        var result = childEntity.GetPlainProperties()
            .FirstOrDefault(f => string.Equals(f.Name, childFieldName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException(
                "RelationFieldNotFound",
                $"Foreign key field '{childFieldName}' was not created on entity '{childEntity.Name}'.",
                new { parent = parentEntityName, child = childEntity.Name, childField = childFieldName });

        var parentEntity = McpEntityRelationAuthoring.FindEntity(module, parentEntityName);
        var parentIdField = parentEntity?.GetPlainProperties()
            .FirstOrDefault(field => string.Equals(field.Name, "Id", StringComparison.OrdinalIgnoreCase));
        // The foreign key type is aligned only when the parent has an "Id" plain field.
        if (parentIdField is not null)
        {
            EnsureForeignKeyFieldType(module, result, childFieldName, parentIdField);
        }

        // Required and display name are written on every call, overwriting earlier values even
        // when the relation already existed.
        result.RequiredValidationRule.IsEnabled = required;
        result.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, result.Name);

        return result;
    }

    /// <summary>
    /// Returns the child and lookup names, the foreign key name and whether a legacy field was
    /// removed; calling it again after a completed conversion returns early with RemovedLegacyField
    /// false.
    /// </summary>
    public LookupFieldConversionResult ConvertFieldToLookup(
        Module module,
        string entityName,
        string lookupEntityName,
        string? legacyFieldName = null,
        string? childFieldName = null,
        string? displayName = null,
        string? groupName = null)
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(entityName, nameof(entityName));
        McpArtifactNamingRules.RequireAsciiIdentifier(lookupEntityName, nameof(lookupEntityName));

        var child = DescribeEntity(module, entityName);
        // An explicit legacyFieldName must match a field's name or caption. When none is given,
        // the lookup entity name is tried, so lookup "Country" picks up an existing "Country"
        // field.
        var resolvedLegacyFieldName = ResolveExistingFieldReference(child, legacyFieldName)
            ?? (string.IsNullOrWhiteSpace(legacyFieldName)
                ? ResolveExistingFieldReference(child, lookupEntityName)
                : null);

        // Only an explicit reference that matched nothing is an error; the details list every
        // field's name and caption.
        if (!string.IsNullOrWhiteSpace(legacyFieldName) && resolvedLegacyFieldName is null)
        {
            throw new McpToolException(
                "FieldNotFound",
                $"Entity '{child.Name}' does not contain a field matching '{legacyFieldName}'. Use the technical field name or its display caption.",
                new
                {
                    entity = child.Name,
                    field = legacyFieldName,
                    fields = child.GetPlainProperties()
                        .Select(field => new { field.Name, field.DisplayName })
                        .ToArray()
                });
        }

        // An existing lookup entity is reused regardless of case; a new one goes into groupName,
        // or the child's group if that is null.
        var lookupEntity = module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, lookupEntityName, StringComparison.OrdinalIgnoreCase))
            ?? CreateEntity(module, lookupEntityName, McpArtifactNamingRules.NormalizeUserDisplayName(null, lookupEntityName), groupName ?? child.DomainGroup?.Name);

        // Set even on a reused entity, so any earlier domain type is replaced.
        lookupEntity.DomainType = DomainEntityType.Dictionary;
        var normalizedChildFieldName = NormalizeLookupForeignKeyName(childFieldName, lookupEntity.Name);

        if (IsLookupConversionComplete(child, lookupEntity.Name, normalizedChildFieldName, resolvedLegacyFieldName))
        {
            return new LookupFieldConversionResult(child.Name, lookupEntity.Name, normalizedChildFieldName, false);
        }

        // The caption defaults to the key without its trailing "Id", e.g. "CountryId" gives
        // "Country".
        var normalizedDisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(
            displayName,
            normalizedChildFieldName.EndsWith("Id", StringComparison.OrdinalIgnoreCase)
                ? normalizedChildFieldName[..^2]
                : normalizedChildFieldName);

        var removedLegacyField = false;
        // The legacy field is removed only when its name differs from the foreign key. Its wizard
        // controls are removed first, so no control stays bound to a missing property.
        if (!string.IsNullOrWhiteSpace(resolvedLegacyFieldName)
            && !string.Equals(resolvedLegacyFieldName, normalizedChildFieldName, StringComparison.OrdinalIgnoreCase))
        {
            RemoveWizardControlsBoundToField(module, child, resolvedLegacyFieldName);
            var legacyField = child.GetPlainProperties().FirstOrDefault(field => string.Equals(field.Name, resolvedLegacyFieldName, StringComparison.OrdinalIgnoreCase));
            if (legacyField is not null)
            {
                child.Properties.Remove(legacyField);
                removedLegacyField = true;
            }
        }

        // The key is taken from the new relation's child fields, falling back to the child's
        // properties; First throws if neither holds it.
        var foreignKey = CreateRelation(
                module,
                lookupEntity.Name,
                child.Name,
                "Id",
                normalizedChildFieldName,
                true,
                true)
            .Fields.Select(field => field.ChildField)
            .OfType<PlainDataObjectProperty>()
            .FirstOrDefault(field => string.Equals(field.Name, normalizedChildFieldName, StringComparison.OrdinalIgnoreCase))
            ?? child.GetPlainProperties().First(field => string.Equals(field.Name, normalizedChildFieldName, StringComparison.OrdinalIgnoreCase));

        foreignKey.DisplayName = normalizedDisplayName;
        foreignKey.DomainType = DomainFieldType.Text;
        McpEntityRelationAuthoring.EnsureForeignKeyColumnNameMatchesProperty(foreignKey);

        // Wizard controls are rebuilt after the relation exists, so the combo box binds to the new
        // key.
        EnsureLookupWizardControls(module, child, normalizedChildFieldName);
        RepairPrimaryEntityQueryAfterLookupConversion(
            module,
            child,
            resolvedLegacyFieldName,
            normalizedChildFieldName,
            lookupEntity.Name);

        return new LookupFieldConversionResult(child.Name, lookupEntity.Name, normalizedChildFieldName, removedLegacyField);
    }

    /// <summary>
    /// Converted holds only results that removed a legacy field; a conversion with nothing to
    /// remove is listed as already linked.
    /// </summary>
    public LookupFieldsConversionBatchResult ConvertFieldsToLookupBatch(
        Module module,
        IReadOnlyList<LookupFieldConversionRequest> conversions)
    {
        var converted = new List<LookupFieldConversionResult>();
        var alreadyLinked = new List<LookupFieldConversionResult>();
        var failed = new List<LookupFieldConversionFailure>();

        foreach (var conversion in conversions)
        {
            try
            {
                var result = ConvertFieldToLookup(
                    module,
                    conversion.EntityName,
                    conversion.LookupEntityName,
                    conversion.LegacyFieldName,
                    conversion.ChildFieldName,
                    conversion.DisplayName,
                    conversion.GroupName);

                if (result.RemovedLegacyField)
                {
                    converted.Add(result);
                }
                else
                {
                    alreadyLinked.Add(result);
                }
            }
            catch (McpToolException exception)
            {
                failed.Add(new LookupFieldConversionFailure(
                    conversion.EntityName,
                    conversion.LookupEntityName,
                    conversion.LegacyFieldName,
                    exception.Code,
                    exception.Message,
                    exception.Details));
            }
        }

        return new LookupFieldsConversionBatchResult(converted, alreadyLinked, failed);
    }

    /// <summary>
    /// Complete means the foreign key field exists and a relation from the lookup entity uses it.
    /// The legacy field must also be absent, or none was named.
    /// </summary>
    private static bool IsLookupConversionComplete(
        DataObject child,
        string lookupEntityName,
        string foreignKeyFieldName,
        string? legacyFieldName)
    {
        if (!child.GetPlainProperties().Any(field => string.Equals(field.Name, foreignKeyFieldName, StringComparison.OrdinalIgnoreCase)))
        {
            return false;
        }

        if (!child.Relations.Any(relation =>
            string.Equals(relation.ParentEntity?.Name, lookupEntityName, StringComparison.OrdinalIgnoreCase)
            && relation.Fields.Any(field => string.Equals(field.ChildField?.Name, foreignKeyFieldName, StringComparison.OrdinalIgnoreCase))))
        {
            return false;
        }

        return string.IsNullOrWhiteSpace(legacyFieldName)
            || child.GetPlainProperties().All(field => !string.Equals(field.Name, legacyFieldName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A blank name defaults to "{lookup}Id"; otherwise e.g. "country id" becomes "CountryId" and
    /// must still pass the identifier check.
    /// </summary>
    private static string NormalizeLookupForeignKeyName(string? fieldName, string lookupEntityName)
    {
        if (string.IsNullOrWhiteSpace(fieldName))
        {
            return $"{lookupEntityName}Id";
        }

        var normalized = ToAsciiIdentifier(fieldName);
        McpArtifactNamingRules.RequireAsciiIdentifier(normalized, "childFieldName");
        return normalized;
    }

    /// <summary>
    /// Four tests run in order against each field: exact name, exact caption, then compact forms of
    /// both. For example, "Country Name" matches field "country_name" since both compact to
    /// "COUNTRYNAME". The first matching field in property order wins.
    /// </summary>
    private static string? ResolveExistingFieldReference(DataObject entity, string? fieldReference)
    {
        if (string.IsNullOrWhiteSpace(fieldReference))
        {
            return null;
        }

        var requested = fieldReference.Trim();
        var requestedCompact = CompactIdentifierText(requested);
        foreach (var field in entity.GetPlainProperties())
        {
            if (string.Equals(field.Name, requested, StringComparison.OrdinalIgnoreCase)
                || string.Equals(field.DisplayName, requested, StringComparison.OrdinalIgnoreCase)
                || string.Equals(CompactIdentifierText(field.Name), requestedCompact, StringComparison.OrdinalIgnoreCase)
                || string.Equals(CompactIdentifierText(field.DisplayName), requestedCompact, StringComparison.OrdinalIgnoreCase))
            {
                return field.Name;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps only ASCII letters, digits and underscores and capitalizes the start of each word. A
    /// leading digit gets an underscore prefix. E.g. "2nd place" gives "_2ndPlace", and "a_b" gives
    /// "A_B" because an underscore capitalizes the next character.
    /// </summary>
    private static string ToAsciiIdentifier(string value)
    {
        var builder = new StringBuilder();
        var capitalizeNext = true;

        foreach (var ch in value.Trim())
        {
            if ((ch is >= 'A' and <= 'Z') || (ch is >= 'a' and <= 'z') || (ch is >= '0' and <= '9') || ch == '_')
            {
                if (builder.Length == 0 && ch is >= '0' and <= '9')
                {
                    builder.Append('_');
                }

                builder.Append(capitalizeNext ? char.ToUpperInvariant(ch) : ch);
                capitalizeNext = ch == '_';
            }
            else
            {
                // A dropped character (space, punctuation, non-ASCII letter) capitalizes the next
                // kept one.
                capitalizeNext = true;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Unlike ToAsciiIdentifier, this also drops underscores and upper-cases everything, so it is
    /// used only for comparison and never as a name.
    /// </summary>
    private static string CompactIdentifierText(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var builder = new StringBuilder(value.Length);
        foreach (var ch in value)
        {
            if ((ch is >= 'A' and <= 'Z') || (ch is >= 'a' and <= 'z') || (ch is >= '0' and <= '9'))
            {
                builder.Append(char.ToUpperInvariant(ch));
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Only wizards whose model is this exact entity instance are touched, and only their first
    /// step page. Existing controls for the key are removed before one combo box is added, so
    /// repeated conversions don't duplicate it.
    /// </summary>
    private void EnsureLookupWizardControls(Module module, DataObject entity, string foreignKeyFieldName)
    {
        foreach (var wizard in module.Wizards.Where(wizard => ReferenceEquals(wizard.Model, entity)).ToArray())
        {
            foreach (var page in wizard.Items.OfType<StepWizardPage>())
            {
                RemoveWizardControlsBoundToField(page, foreignKeyFieldName);
                AddWizardControl(module, wizard, page, foreignKeyFieldName, false, "comboBox", true);
                break;
            }
        }
    }

    /// <summary>
    /// Unlike the lookup rebuild, this clears matching controls from every step page of each wizard
    /// for the entity.
    /// </summary>
    private static void RemoveWizardControlsBoundToField(Module module, DataObject entity, string fieldName)
    {
        foreach (var wizard in module.Wizards.Where(wizard => ReferenceEquals(wizard.Model, entity)))
        {
            foreach (var page in wizard.Items.OfType<StepWizardPage>())
            {
                RemoveWizardControlsBoundToField(page, fieldName);
            }
        }
    }

    private static void RemoveWizardControlsBoundToField(StepWizardPage page, string fieldName)
    {
        // Matches are copied into an array first, so removing them doesn't alter the sequence
        // being enumerated.
        foreach (var control in page.Controls.Where(control =>
                     string.Equals(control.Member?.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                .ToArray())
        {
            page.Controls.Remove(control);
        }
    }
}
