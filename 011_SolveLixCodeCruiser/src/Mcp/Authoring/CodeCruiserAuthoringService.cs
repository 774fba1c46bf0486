/*
 * Prepares a batch generation request for a module, mostly by rewriting the request in place, and
 * checks the module before it is saved. Entity, group, field and relation names are turned into
 * ASCII technical identifiers, and the original text is kept as display names where those are
 * empty. Entities that describe enums are moved into PendingEnumArtifacts, and the fields that
 * name them get an "enum:" type; MaterializePendingEnumsFromBatch later turns these into module
 * enums and clears the list. Reference-style fields become parent/child relations, and relations
 * that touch protected entities are stripped. Failures collect every offending path and raise one
 * McpToolException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.DatatypeSystem.Contracts;
using EntityField = SolveLix.CodeCruiser.Data.Common.EntityField;
using ActionType = SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// Makes three passes over the request. It first normalizes each relation's child field, then
    /// renames any field that has the same name as its own entity. Last, it replaces plain fields
    /// that refer to a known entity with relations to it. For example, if the helper resolves a
    /// field "Customer" on entity "Invoice" to the known entity Customer, the field is removed and
    /// a Customer→Invoice relation on "Id" is added.
    /// </summary>
    private static void NormalizeBatchReferenceFields(Data.Module module, GenerationBatchRequest request)
    {
        // Known names join existing module entities with entities in this batch, ignoring case, so
        // a field can refer to an entity created in the same request.
        var knownEntityNames = module.DataObjects
            .Select(entity => entity.Name)
            .Concat(request.Entities.Select(entity => entity.Name))
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        foreach (var relation in request.Relations)
        {
            relation.ChildField = McpEntityRelationAuthoring.NormalizeChildForeignKeyFieldName(
                relation.ParentEntity,
                relation.ChildEntity,
                relation.ChildField);
        }

        foreach (var entity in request.Entities)
        {
            // Holds the entity's current field names so the rename helper can see which names are
            // already taken.
            var fieldNames = entity.Fields
                .Select(field => field.Name)
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            foreach (var field in entity.Fields)
            {
                // Only a field whose name equals its entity's name (for example field "Order" on
                // entity "Order") is renamed; every other field is left alone.
                if (string.IsNullOrWhiteSpace(field.Name)
                    || !string.Equals(field.Name, entity.Name, StringComparison.OrdinalIgnoreCase))
                    continue;

                // The old name is removed before the rename and the new one is added after, so the
                // set follows the renamed field for later iterations.
                fieldNames.Remove(field.Name);
                field.Name = McpEntityRelationAuthoring.RenameFieldThatMatchesEntity(
                    entity.Name,
                    field.Name,
                    field.Type,
                    field.DisplayName,
                    fieldNames);
                fieldNames.Add(field.Name);
            }
        }

        foreach (var entity in request.Entities)
        {
            // The predicate returns true to drop a field, and it adds a relation as a side effect
            // before returning.
            entity.Fields.RemoveAll(field =>
            {
                // Fields that already have foreign-key names or relation datatypes are kept;
                // InferRelationsFromForeignKeyFields deals with foreign-key names.
                if (McpEntityRelationAuthoring.IsForeignKeyFieldName(field.Name)
                    || McpEntityRelationAuthoring.TryParseEntityRelationDatatype(field.Type, out _))
                {
                    return false;
                }

                if (!McpEntityRelationAuthoring.TryResolveReferencedEntityName(
                        knownEntityNames,
                        field.Name,
                        out var parentEntityName))
                {
                    return false;
                }

                // The check compares only the parent and child pair and ignores the child field,
                // so a second field that refers to the same parent adds no relation but is still
                // removed.
                var relationExists = request.Relations.Any(relation =>
                    string.Equals(relation.ParentEntity, parentEntityName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(relation.ChildEntity, entity.Name, StringComparison.OrdinalIgnoreCase));

                if (!relationExists)
                {
                    request.Relations.Add(new RelationDefinition
                    {
                        ParentEntity = parentEntityName,
                        ChildEntity = entity.Name,
                        ParentField = "Id",
                        ChildField = McpEntityRelationAuthoring.NormalizeForeignKeyFieldName(parentEntityName, null),
                        CreateNavToParent = true,
                        CreateNavToChild = true
                    });
                }

                return true;
            });
        }
    }

    /// <summary>
    /// Adds a relation for each foreign-key-named field whose inferred parent is a known entity,
    /// unless a matching relation already exists. For example, if the helper infers Customer from
    /// "CustomerId" on Order, it adds a Customer→Order relation with ChildField "CustomerId" and
    /// ParentField "Id".
    /// </summary>
    private static void InferRelationsFromForeignKeyFields(Data.Module module, GenerationBatchRequest request)
    {
        var knownEntityNames = module.DataObjects
            .Select(entity => entity.Name)
            .Concat(request.Entities.Select(entity => entity.Name))
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        foreach (var entity in request.Entities)
        {
            foreach (var field in entity.Fields)
            {
                if (!McpEntityRelationAuthoring.IsForeignKeyFieldName(field.Name))
                    continue;

                var parentName = McpEntityRelationAuthoring.InferReferencedEntityName(field.Name);
                if (!knownEntityNames.Contains(parentName))
                    continue;

                // An existing relation counts as a match if the parent/child pair matches and its
                // child field is blank or equals this field. So a pair with a different explicit
                // child field still gets a second relation.
                var relationExists = request.Relations.Any(relation =>
                    string.Equals(relation.ParentEntity, parentName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(relation.ChildEntity, entity.Name, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrWhiteSpace(relation.ChildField)
                        || string.Equals(relation.ChildField, field.Name, StringComparison.OrdinalIgnoreCase)));

                if (relationExists)
                    continue;

                request.Relations.Add(new RelationDefinition
                {
                    ParentEntity = parentName,
                    ChildEntity = entity.Name,
                    ParentField = "Id",
                    ChildField = field.Name,
                    CreateNavToParent = true,
                    CreateNavToChild = true
                });
            }
        }
    }

    /// <summary>
    /// Drops entities, and relations on either side, that ShouldSkipProtectedEntity flags. Blank
    /// names count as protected, so entities or relations with a blank name are dropped here too.
    /// </summary>
    private static void StripProtectedSystemArtifactsFromBatch(Data.Module module, GenerationBatchRequest request)
    {
        request.Entities.RemoveAll(entity => ShouldSkipProtectedEntity(module, entity.Name));
        request.Relations.RemoveAll(relation =>
            ShouldSkipProtectedEntity(module, relation.ParentEntity) ||
            ShouldSkipProtectedEntity(module, relation.ChildEntity));
    }

    private static void ExtractEnumEntitiesFromBatchRequest(GenerationBatchRequest request)
    {
        // Collects both the raw and the normalized enum names, so relations and field types that
        // use either spelling are caught.
        var promotedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        request.Entities.RemoveAll(entity =>
        {
            // The predicate moves each enum-like entity into PendingEnumArtifacts and removes it
            // from Entities.
            if (!IsEnumMasqueradingAsEntity(entity))
                return false;

            request.PendingEnumArtifacts.Add(entity);
            promotedNames.Add(entity.Name);
            promotedNames.Add(McpDataTypeResolver.NormalizeEnumTypeName(entity.Name));
            return true;
        });

        // If nothing was promoted there are no relations or field types to fix, so the method
        // returns early.
        if (promotedNames.Count == 0)
            return;

        // Relations whose parent or child became an enum are removed, because an enum cannot take
        // part in a relation.
        request.Relations.RemoveAll(relation =>
            promotedNames.Contains(relation.ParentEntity)
            || promotedNames.Contains(relation.ChildEntity));

        foreach (var entity in request.Entities)
        {
            foreach (var field in entity.Fields)
            {
                if (string.IsNullOrWhiteSpace(field.Type))
                    continue;

                // Types that already use explicit enum syntax are skipped;
                // NormalizeEnumFieldTypesInBatch gives them their canonical form.
                if (McpDataTypeResolver.TryGetExplicitEnumName(field.Type, out _))
                    continue;

                if (!promotedNames.Contains(field.Type.Trim()))
                    continue;

                // A field typed with a promoted name, for example "OrderStatus", becomes "enum:"
                // plus the normalized name. The comparison uses the trimmed type.
                field.Type = "enum:" + McpDataTypeResolver.NormalizeEnumTypeName(field.Type.Trim());
            }
        }
    }

    /// <summary>
    /// Rewrites each explicit enum field type into one canonical spelling, "enum:" plus the
    /// normalized name, so later lookups see consistent names.
    /// </summary>
    private static void NormalizeEnumFieldTypesInBatch(GenerationBatchRequest request)
    {
        foreach (var entity in request.Entities)
        {
            foreach (var field in entity.Fields)
            {
                if (!McpDataTypeResolver.TryGetExplicitEnumName(field.Type, out var enumName))
                    continue;

                field.Type = "enum:" + McpDataTypeResolver.NormalizeEnumTypeName(enumName);
            }
        }
    }

    /// <summary>
    /// Creates a module enum for each pending artifact and numbers its fields from zero in order.
    /// For example, fields Id, Draft, Sent give Draft=0 and Sent=1, because Id and blank names are
    /// skipped.
    /// </summary>
    private void MaterializePendingEnumsFromBatch(Data.Module module, GenerationBatchRequest request)
    {
        foreach (var pending in request.PendingEnumArtifacts)
        {
            var enumName = McpDataTypeResolver.NormalizeEnumTypeName(pending.Name);
            var enumeration = CreateEnum(module, enumName, "int");
            var ordinal = 0;

            foreach (var field in pending.Fields)
            {
                if (string.IsNullOrWhiteSpace(field.Name)
                    || string.Equals(field.Name, "Id", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                AddEnumMember(
                    enumeration,
                    field.Name,
                    ordinal++);
            }

            // An enum left with no members, for example one whose only field was Id, gets fallback
            // members instead of staying empty.
            if (enumeration.Values.Count == 0)
                StatusModelingAuthoring.EnsureFallbackMembers(enumeration);
        }

        // Clearing the list stops a second call from creating the same enums again.
        request.PendingEnumArtifacts.Clear();
    }

    /// <summary>
    /// Treats an entity as an enum when its trimmed DomainType is "Enum", "Enumeration" or
    /// "DomainEntityType.Enum", ignoring case. A blank DomainType is never an enum.
    /// </summary>
    private static bool IsEnumMasqueradingAsEntity(EntityDefinition entity)
    {
        if (string.IsNullOrWhiteSpace(entity.DomainType))
            return false;

        var domainType = entity.DomainType.Trim();
        return domainType.Equals("Enum", StringComparison.OrdinalIgnoreCase)
               || domainType.Equals("Enumeration", StringComparison.OrdinalIgnoreCase)
               || domainType.Equals("DomainEntityType.Enum", StringComparison.OrdinalIgnoreCase);
    }

    private void EnsureEnumsReferencedByBatch(Data.Module module, GenerationBatchRequest request)
    {
        // Each field type in the batch is checked, so that every explicit enum reference has an
        // enum in the module.
        foreach (var entity in request.Entities)
        foreach (var field in entity.Fields)
            EnsureEnumForDatatype(module, field.Type);
    }

    /// <summary>
    /// Non-enum datatypes return at once. For an explicit enum type, the enum is created with
    /// fallback members only when resolving it fails.
    /// </summary>
    private void EnsureEnumForDatatype(Data.Module module, string? datatype)
    {
        if (!McpDataTypeResolver.TryGetExplicitEnumName(datatype, out var enumName))
            return;

        // Resolve serves as an existence probe here: if it succeeds, the enum already exists and
        // the module is left unchanged.
        try
        {
            McpDataTypeResolver.Resolve(module, "enum:" + enumName);
            return;
        }
        catch (McpToolException)
        {
            // Create or top up.
        }

        var normalizedEnumName = McpDataTypeResolver.NormalizeEnumTypeName(enumName);
        StatusModelingAuthoring.EnsureFallbackMembers(CreateEnum(module, normalizedEnumName, "int"));
    }

    /// <summary>
    /// An entity is protected when its name is blank, when it is globally excluded, or when an
    /// existing module entity with that name, ignoring case, is marked IsSystem. A batch entity
    /// that is not yet in the module is protected only by the global exclusion.
    /// </summary>
    private static bool ShouldSkipProtectedEntity(Data.Module module, string? entityName)
    {
        if (string.IsNullOrWhiteSpace(entityName))
            return true;

        if (global::SolveLix.CodeCruiser.Export.Data.Mcp.McpSafetyRules.IsEntityNameGloballyExcluded(entityName))
            return true;

        var entity = module.DataObjects.FirstOrDefault(entity =>
            string.Equals(entity.Name, entityName, StringComparison.OrdinalIgnoreCase));
        return entity?.IsSystem == true;
    }

    /// <summary>
    /// An enum is protected when its name is blank, when it starts with "Sys" ignoring case (so
    /// "SysState" and "System" both match), or when it is a known system enum name.
    /// </summary>
    private static bool ShouldSkipProtectedEnum(Data.Module module, string? enumName)
    {
        if (string.IsNullOrWhiteSpace(enumName))
            return true;

        return enumName.StartsWith("Sys", StringComparison.OrdinalIgnoreCase)
               || IsKnownSystemEnumName(enumName);
    }

    private static bool IsKnownSystemEnumName(string enumName)
    {
        return string.Equals(enumName, "OperationResultEnum", StringComparison.OrdinalIgnoreCase);
    }

    private static void NormalizeBatchTechnicalIdentifiers(GenerationBatchRequest request)
    {
        foreach (var entity in request.Entities)
        {
            // Entity names are converted only when they contain a non-ASCII letter. The original
            // text is first copied into DisplayName if that is empty, so readable text survives
            // the conversion.
            if (!string.IsNullOrWhiteSpace(entity.Name) && McpArtifactNamingRules.ContainsNonAsciiLetter(entity.Name))
            {
                if (string.IsNullOrWhiteSpace(entity.DisplayName))
                    entity.DisplayName = entity.Name.Trim();
                entity.Name = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(entity.Name, "Entity");
            }

            // Groups use the stricter IsAsciiIdentifier test, so a group that is not a valid
            // identifier for any reason, not just one with non-ASCII letters, is converted.
            if (!string.IsNullOrWhiteSpace(entity.Group) && !McpArtifactNamingRules.IsAsciiIdentifier(entity.Group))
            {
                if (string.IsNullOrWhiteSpace(entity.GroupDisplayName))
                    entity.GroupDisplayName = entity.Group.Trim();
                entity.Group = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(entity.Group, "ScreenGroup");
            }

            foreach (var field in entity.Fields)
            {
                if (string.IsNullOrWhiteSpace(field.Name))
                    continue;

                if (McpArtifactNamingRules.ContainsNonAsciiLetter(field.Name))
                {
                    if (string.IsNullOrWhiteSpace(field.DisplayName))
                        field.DisplayName = field.Name.Trim();
                    field.Name = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(field.Name, "Field");
                }

                // Every non-blank field name goes through the field identifier normalization, even
                // when it was already ASCII.
                field.Name = McpArtifactNamingRules.NormalizeFieldIdentifierName(field.Name);
            }
        }

        // Relation endpoints are converted with the same helper but get no display name. They
        // match the converted entity names only as far as the helper gives the same result for the
        // same input.
        foreach (var relation in request.Relations)
        {
            if (McpArtifactNamingRules.ContainsNonAsciiLetter(relation.ParentEntity))
                relation.ParentEntity = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(relation.ParentEntity, "Parent");
            if (McpArtifactNamingRules.ContainsNonAsciiLetter(relation.ChildEntity))
                relation.ChildEntity = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(relation.ChildEntity, "Child");
            if (!string.IsNullOrWhiteSpace(relation.ParentField) && McpArtifactNamingRules.ContainsNonAsciiLetter(relation.ParentField))
                relation.ParentField = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(relation.ParentField, "Id");
            if (!string.IsNullOrWhiteSpace(relation.ChildField) && McpArtifactNamingRules.ContainsNonAsciiLetter(relation.ChildField))
                relation.ChildField = McpArtifactNamingRules.ToAsciiTechnicalIdentifier(relation.ChildField, "Id");
        }
    }

    /// <summary>
    /// Collects every bad identifier before throwing, so one error reports all of them. Entity
    /// names, field names and relation entities must already be ASCII identifiers, while groups and
    /// relation fields may also be blank or normalizable.
    /// </summary>
    private static void ValidateBatchArtifactIdentifiers(GenerationBatchRequest request)
    {
        var invalid = new List<object>();

        foreach (var entity in request.Entities)
        {
            AddIfInvalidIdentifier(invalid, "entity.name", entity.Name);
            AddIfInvalidOptionalIdentifier(invalid, "entity.group", entity.Group);
            foreach (var field in entity.Fields)
                AddIfInvalidIdentifier(invalid, $"field.name:{entity.Name}", field.Name);
        }

        foreach (var relation in request.Relations)
        {
            AddIfInvalidIdentifier(invalid, "relation.parentEntity", relation.ParentEntity);
            AddIfInvalidIdentifier(invalid, "relation.childEntity", relation.ChildEntity);
            AddIfInvalidOptionalIdentifier(invalid, "relation.parentField", relation.ParentField);
            AddIfInvalidOptionalIdentifier(invalid, "relation.childField", relation.ChildField);
        }

        if (invalid.Count == 0)
            return;

        throw new McpToolException(
            "NonEnglishArtifactNames",
            "Technical Name/group/field identifiers must be English ASCII (A-Za-z0-9_). Never put Russian or other languages in name/group/field — only in displayName or groupDisplayName. Example: group=WarehouseAndCatalog, groupDisplayName='Склад и номенклатура', field name=ReceiptDate, displayName='Дата прихода'.",
            new { invalid });
    }

    private static void AddIfInvalidIdentifier(List<object> invalid, string path, string value)
    {
        if (McpArtifactNamingRules.IsAsciiIdentifier(value))
            return;

        // A null value is reported as an empty string so that the error payload never carries
        // null.
        invalid.Add(new { path, value = value ?? string.Empty });
    }

    private static void AddIfInvalidOptionalIdentifier(List<object> invalid, string path, string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return;

        if (McpArtifactNamingRules.IsAsciiIdentifier(value))
            return;

        // Optional identifiers that normalization can still repair are accepted here rather than
        // rejected.
        if (CanNormalizeAsciiTechnicalIdentifier(value))
            return;

        invalid.Add(new { path, value });
    }

    /// <summary>
    /// Tries the conversion that would be applied to this value and reports whether the result is a
    /// valid ASCII identifier: transliteration for non-ASCII letters, otherwise generated-name
    /// normalization.
    /// </summary>
    private static bool CanNormalizeAsciiTechnicalIdentifier(string value)
    {
        if (McpArtifactNamingRules.ContainsNonAsciiLetter(value))
            return McpArtifactNamingRules.IsAsciiIdentifier(McpArtifactNamingRules.ToAsciiTechnicalIdentifier(value, "Artifact"));

        return McpArtifactNamingRules.IsAsciiIdentifier(
            ImportedArtifactNaming.NormalizeGeneratedName(value, "Artifact"));
    }

    /// <summary>
    /// Returns null for blank input and the trimmed value when it is already valid. Non-ASCII text
    /// is converted, and any other text is normalized and must then pass RequireAsciiIdentifier
    /// under the given path.
    /// </summary>
    private static string? NormalizeOptionalTechnicalIdentifier(string? value, string fallbackName, string path)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        var trimmed = value.Trim();
        if (McpArtifactNamingRules.IsAsciiIdentifier(trimmed))
            return trimmed;

        if (McpArtifactNamingRules.ContainsNonAsciiLetter(trimmed))
            return McpArtifactNamingRules.ToAsciiTechnicalIdentifier(trimmed, fallbackName);

        var normalized = ImportedArtifactNaming.NormalizeGeneratedName(trimmed, fallbackName);
        McpArtifactNamingRules.RequireAsciiIdentifier(normalized, path);
        return normalized;
    }

    /// <summary>
    /// Regroups only entities whose requested group is the generic default and that already exist
    /// in the module. The resolver may use the batch relations to choose a group, and
    /// EnsureEntityGroup supplies the group object that is assigned.
    /// </summary>
    private void ApplyIncrementalEntityGroups(
        Data.Module module,
        IReadOnlyList<EntityDefinition> entities,
        IReadOnlyList<RelationDefinition> relations)
    {
        foreach (var definition in entities)
        {
            if (!IncrementalScreenGroupResolver.IsGenericDefaultGroup(definition.Group))
                continue;

            var entity = module.DataObjects.FirstOrDefault(item =>
                string.Equals(item.Name, definition.Name, StringComparison.OrdinalIgnoreCase));
            if (entity is null)
                continue;

            var resolvedGroup = IncrementalScreenGroupResolver.ResolveEntityGroup(
                module,
                definition.Name,
                definition.Group,
                definition.DisplayName,
                relations);

            entity.DomainGroup = EnsureEntityGroup(module, resolvedGroup);
        }
    }

    /// <summary>
    /// Scans the whole module, covering entities, properties, screen groups, screens and
    /// block-region actions, and throws EmptyArtifactName with every path that has a blank name.
    /// </summary>
    private static void ValidateNoEmptyArtifactNames(Data.Module module)
    {
        var invalid = new List<string>();

        foreach (var entity in module.DataObjects)
        {
            if (string.IsNullOrWhiteSpace(entity.Name))
            {
                // An entity with no name has no usable path for its properties, so they are not
                // checked.
                invalid.Add("dataObjects/<empty>");
                continue;
            }

            foreach (var prop in entity.Properties)
            {
                if (string.IsNullOrWhiteSpace(prop.Name))
                    invalid.Add($"dataObjects/{entity.Name}/properties/<empty>");
            }
        }

        foreach (var group in module.ScreenGroups)
        {
            if (string.IsNullOrWhiteSpace(group.Name))
                invalid.Add("screenGroups/<empty>");

            foreach (var screen in group.Screens)
            {
                if (string.IsNullOrWhiteSpace(screen.Name))
                    invalid.Add($"screenGroups/{group.Name}/screens/<empty>");

                foreach (var region in screen.GetBlockRegions())
                {
                    foreach (var action in region.Actions)
                    {
                        if (string.IsNullOrWhiteSpace(action.Name))
                            invalid.Add($"screens/{screen.Name}/actions/<empty>");
                    }
                }
            }
        }

        if (invalid.Count == 0)
            return;

        throw new McpToolException(
            "EmptyArtifactName",
            "Generated project contains an empty technical artifact name. Save was blocked to avoid corrupt YAML.",
            new { invalid });
    }

    /// <summary>
    /// Returns false for blank names, "Id" and any name that ends in "Id" ignoring case. So
    /// "CustomerId" and also "Paid" are not business fields, while "Name" is.
    /// </summary>
    private static bool IsBusinessField(string fieldName)
    {
        if (string.IsNullOrWhiteSpace(fieldName))
            return false;

        var trimmed = fieldName.Trim();
        if (string.Equals(trimmed, "Id", StringComparison.OrdinalIgnoreCase))
            return false;

        return !trimmed.EndsWith("Id", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Strips an optional "DomainEntityType." prefix and parses the rest ignoring case. A blank or
    /// unparseable value falls back to Entity, so "DomainEntityType.Enum" and "enum" both give
    /// Enum.
    /// </summary>
    private static DomainEntityType ResolveDomainEntityType(string? domainType)
    {
        if (string.IsNullOrWhiteSpace(domainType))
            return DomainEntityType.Entity;

        var normalized = domainType.Trim();
        if (normalized.StartsWith("DomainEntityType.", StringComparison.OrdinalIgnoreCase))
            normalized = normalized["DomainEntityType.".Length..];

        return Enum.TryParse<DomainEntityType>(normalized, ignoreCase: true, out var result)
            ? result
            : DomainEntityType.Entity;
    }

    private static void EnsureBatchEntityDisplayField(Data.Module module, DataObject entity)
    {
        // An existing DisplayName-typed field is kept as it is. Nothing is reassigned.
        if (entity.GetPlainProperties().Any(p => p.DomainType == DomainFieldType.DisplayName))
            return;

        // Candidates are the plain string properties other than Id; a "Name" candidate is
        // preferred, then "Code", then the first one.
        var candidates = entity.GetPlainProperties()
            .Where(p => !string.Equals(p.Name, "Id", StringComparison.OrdinalIgnoreCase))
            .Where(p => p.SpecialDataType == DataTypeGuids.String)
            .ToList();

        var displayCandidate = candidates.FirstOrDefault(p =>
                                   string.Equals(p.Name, "Name", StringComparison.OrdinalIgnoreCase))
                               ?? candidates.FirstOrDefault(p =>
                                   string.Equals(p.Name, "Code", StringComparison.OrdinalIgnoreCase))
                               ?? candidates.FirstOrDefault();

        if (displayCandidate is not null)
        {
            displayCandidate.DomainType = DomainFieldType.DisplayName;
            return;
        }

        // A non-string property called Name blocks the synthesized one, since adding it would give
        // two properties named Name; the entity then has no display field.
        if (entity.GetPlainProperties().Any(p =>
                string.Equals(p.Name, "Name", StringComparison.OrdinalIgnoreCase)))
        {
            return;
        }

        // A required string Name property is created and marked as the display field, so entities
        // that have no string properties still have one.
        var synthesized = (PlainDataObjectProperty)entity.CreatePlainProperty("Name");
        synthesized.SpecialDataType = DataTypeGuids.String;
        synthesized.DisplayName = "Name";
        synthesized.DomainType = DomainFieldType.DisplayName;
        synthesized.RequiredValidationRule.IsEnabled = true;
        // The database mapping is applied before the property is added to the entity's Properties.
        McpDatabaseFieldMapper.Apply(module, synthesized);
        entity.Properties.Add(synthesized);
    }
}
