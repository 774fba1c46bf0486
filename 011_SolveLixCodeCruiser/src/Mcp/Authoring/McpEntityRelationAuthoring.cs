/*
 * Checks and repairs names in a module's entity model: foreign-key scalar fields and their column
 * mappings, fields and parent navigations that carry their owning entity's name, and the
 * navigation properties at both ends of each relation. Name helpers turn a field name such as
 * "CustomerId", or a datatype string such as "entity:Customer", into a parent entity name. The
 * repair passes walk the DataObjects of a module and change properties, database mappings and
 * relations in place. Every name comparison ignores case, and new names are made unique against
 * the owner's property names with a "Link" or "By<field>" form or a counter that starts at 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class McpEntityRelationAuthoring
{
    /// <summary>
    /// Datatype prefixes that TryParseEntityRelationDatatype accepts; "entity:" is also the form
    /// RepairFieldsNamedAsOwningEntity builds when it passes a parent to PreferredFieldName.
    /// </summary>
    private const string EntityRelationPrefix = "entity:";
    private const string RelationPrefix = "relation:";

    /// <summary>
    /// A field with no special datatype gives false; any other special type gives true, except
    /// string, char, file data and byte array.
    /// </summary>
    public static bool IsLikelyMisnamedForeignKeyScalar(PlainDataObjectProperty field)
    {
        if (field.SpecialDataType is not { } special)
        {
            return false;
        }

        return special != DataTypeGuids.String
               && special != DataTypeGuids.Char
               && special != DataTypeGuids.FileData
               && special != DataTypeGuids.ByteArray;
    }

    /// <summary>
    /// Only properties whose names pass IsForeignKeyFieldName and that have a database mapping are
    /// touched; a mapping named "customerid" for property "CustomerId" is left alone because the
    /// comparison ignores case.
    /// </summary>
    public static void EnsureForeignKeyColumnNameMatchesProperty(PlainDataObjectProperty foreignKey)
    {
        if (!IsForeignKeyFieldName(foreignKey.Name) || foreignKey.DatabaseMapping is not { } mapping)
        {
            return;
        }

        if (!string.Equals(mapping.Name, foreignKey.Name, StringComparison.OrdinalIgnoreCase))
        {
            mapping.Name = foreignKey.Name;
        }
    }

    public static void RepairModuleForeignKeyColumnNames(Module module)
    {
        foreach (var entity in module.DataObjects.OfType<DataObject>())
        {
            // System entities are skipped, so their column names are never rewritten.
            if (entity.IsSystem)
            {
                continue;
            }

            foreach (var field in entity.GetPlainProperties())
            {
                EnsureForeignKeyColumnNameMatchesProperty(field);
            }
        }
    }

    /// <summary>
    /// Blank names and a bare "Id" in any case are rejected; otherwise any name that ends in "Id",
    /// in any case, counts, e.g. "CustomerId".
    /// </summary>
    public static bool IsForeignKeyFieldName(string? propertyName)
    {
        if (string.IsNullOrWhiteSpace(propertyName) || propertyName.Equals("Id", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return propertyName.EndsWith("Id", StringComparison.OrdinalIgnoreCase)
               && propertyName.Length > "Id".Length;
    }

    /// <summary>
    /// Strips a trailing "Id" in any case, so "CustomerId" gives "Customer" and a bare "Id" gives
    /// an empty string; names without the suffix come back unchanged, and blank input gives an
    /// empty string.
    /// </summary>
    public static string InferReferencedEntityName(string? foreignKeyFieldName)
    {
        if (string.IsNullOrWhiteSpace(foreignKeyFieldName))
        {
            return string.Empty;
        }

        if (foreignKeyFieldName.EndsWith("Id", StringComparison.OrdinalIgnoreCase))
        {
            return foreignKeyFieldName.Substring(0, foreignKeyFieldName.Length - "Id".Length);
        }

        return foreignKeyFieldName;
    }

    public static string NormalizeForeignKeyFieldName(string parentEntityName, string? childFieldName)
    {
        return EntityReferenceFieldAuthoring.NormalizeForeignKeyFieldName(parentEntityName, childFieldName);
    }

    public static string NormalizeChildForeignKeyFieldName(
        string parentEntityName,
        string? childEntityName,
        string? childFieldName)
    {
        // If the normalized name comes out equal to the child entity's own name, it is replaced by
        // the parent name plus "Id", or "RelatedId" when the parent name is blank; e.g. parent
        // "Order", child "Line", normalized "Line" gives "OrderId".
        var name = NormalizeForeignKeyFieldName(parentEntityName ?? string.Empty, childFieldName);
        if (!string.IsNullOrWhiteSpace(childEntityName) &&
            string.Equals(name, childEntityName, StringComparison.OrdinalIgnoreCase))
        {
            return string.IsNullOrWhiteSpace(parentEntityName) ? "RelatedId" : parentEntityName + "Id";
        }

        return name;
    }

    public static string RenameFieldThatMatchesEntity(
        string entityName,
        string? fieldName,
        string? fieldType,
        string? displayName,
        ISet<string> usedNames)
    {
        // Any field whose name differs from the entity name is returned unchanged, including a
        // null or blank one, and the set is not touched.
        if (string.IsNullOrWhiteSpace(entityName) ||
            string.IsNullOrWhiteSpace(fieldName) ||
            !string.Equals(fieldName, entityName, StringComparison.OrdinalIgnoreCase))
        {
            return fieldName!;
        }

        // The caller keeps usedNames current; this method only reads it and never adds the name it
        // returns.
        return AllocatePropertyName(PreferredFieldName(entityName, fieldType, displayName), entityName, usedNames);
    }

    public static void RepairFieldsNamedAsOwningEntity(Module module)
    {
        foreach (var entity in module.DataObjects.OfType<DataObject>())
        {
            if (entity.IsSystem)
            {
                continue;
            }

            // The set is seeded from all properties, navigations included, so a renamed field
            // cannot take the name of an existing navigation.
            var usedNames = entity.Properties
                .Select(property => property.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            foreach (var field in entity.GetPlainProperties().ToArray())
            {
                if (!string.Equals(field.Name, entity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // The parent is taken from the first relation on this entity that lists the field
                // as a child field.
                var parentEntityName = entity.Relations
                    .FirstOrDefault(relation => relation.Fields.Any(item => item.ChildField == field))
                    ?.ParentEntity?.Name;
                // A missing or self-referencing parent gives "guid" for Guid-typed fields and
                // "string" otherwise; a different parent gives "entity:<Parent>". E.g. field
                // "Order" on entity "Order" linked to parent "Customer" gives "entity:Customer",
                // which PreferredFieldName turns into "CustomerId".
                var fieldType = string.IsNullOrWhiteSpace(parentEntityName)
                                || string.Equals(parentEntityName, entity.Name, StringComparison.OrdinalIgnoreCase)
                    ? field.SpecialDataType is { } guidType && guidType == DataTypeGuids.Guid
                        ? "guid"
                        : "string"
                    : EntityRelationPrefix + parentEntityName;
                // The old name leaves the set before allocation and the new one enters after it,
                // so the set keeps matching the entity's current names for later fields and for
                // the navigation pass below.
                usedNames.Remove(field.Name);
                var renamed = RenameFieldThatMatchesEntity(entity.Name, field.Name, fieldType, field.DisplayName, usedNames);
                field.Name = renamed;
                // The column mapping is renamed together with the property so that the two stay
                // equal.
                if (field.DatabaseMapping is { } mapping)
                {
                    mapping.Name = renamed;
                }

                usedNames.Add(renamed);
            }

            // Second pass: parent navigations that carry the owning entity's name get the parent's
            // name instead.
            foreach (var relation in entity.Relations)
            {
                if (relation.NavigationToParentProperty is not { } navigationToParent
                    || !string.Equals(navigationToParent.Name, entity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var parentName = relation.ParentEntity?.Name;
                // With no parent, or a self-relation, the navigation is named "Parent"; e.g.
                // navigation "Node" on entity "Node" pointing to "Node" becomes "Parent", or
                // "Parent2" if "Parent" is taken.
                if (string.IsNullOrWhiteSpace(parentName) || string.Equals(parentName, entity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    parentName = "Parent";
                }

                usedNames.Remove(navigationToParent.Name);
                navigationToParent.Name = AllocatePropertyName(parentName, entity.Name, usedNames);
                usedNames.Add(navigationToParent.Name);
            }
        }
    }

    /// <summary>
    /// A relation datatype naming another entity wins and gives "&lt;Parent&gt;Id". Guid-like types
    /// next take a token from the display name, with "Id" added if it is missing, or else
    /// "RelatedId". Every other type gives "Title". E.g. guid with display "Owner user" gives
    /// "OwneruserId".
    /// </summary>
    private static string PreferredFieldName(string entityName, string? fieldType, string? displayName)
    {
        if (TryParseEntityRelationDatatype(fieldType, out var parentEntityName)
            && !string.Equals(parentEntityName, entityName, StringComparison.OrdinalIgnoreCase))
        {
            return parentEntityName + "Id";
        }

        if (IsGuidLikeType(fieldType))
        {
            var token = TechnicalToken(displayName);
            if (!string.IsNullOrWhiteSpace(token) && !string.Equals(token, entityName, StringComparison.OrdinalIgnoreCase))
            {
                return token.EndsWith("Id", StringComparison.OrdinalIgnoreCase) ? token : token + "Id";
            }

            return "RelatedId";
        }

        return "Title";
    }

    private static bool IsGuidLikeType(string? fieldType)
    {
        if (string.IsNullOrWhiteSpace(fieldType))
        {
            return false;
        }

        var trimmed = fieldType.Trim();
        // The type is trimmed and matched against four spellings, ignoring case.
        return trimmed.Equals("guid", StringComparison.OrdinalIgnoreCase)
               || trimmed.Equals("uuid", StringComparison.OrdinalIgnoreCase)
               || trimmed.Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase)
               || trimmed.Equals("System.Guid", StringComparison.OrdinalIgnoreCase);
    }

    private static string? TechnicalToken(string? displayName)
    {
        if (string.IsNullOrWhiteSpace(displayName))
        {
            return null;
        }

        // Only letters and digits are kept; "Owner user" becomes "Owneruser". Input that keeps a
        // non-ASCII character, keeps nothing, or starts with a digit ("2nd key") gives null.
        var ascii = displayName.Where(char.IsLetterOrDigit).ToArray();
        if (ascii.Length == 0 || ascii.Any(ch => ch > 127) || !char.IsLetter(ascii[0]))
        {
            return null;
        }

        var token = new string(ascii);
        return char.ToUpperInvariant(token[0]) + token.Substring(1);
    }

    private static string AllocatePropertyName(string preferred, string entityName, ISet<string> usedNames)
    {
        // A blank preferred name, or one equal to the entity name, falls back to "Title". The
        // counter then goes "Title", "Title2", "Title3" until the name is not in usedNames.
        var candidate = string.IsNullOrWhiteSpace(preferred) ? "Title" : preferred;
        if (string.Equals(candidate, entityName, StringComparison.OrdinalIgnoreCase))
        {
            candidate = "Title";
        }

        var name = candidate;
        var suffix = 2;
        while (usedNames.Contains(name))
        {
            name = candidate + suffix;
            suffix++;
        }

        return name;
    }

    public static bool FieldNameConflictsWithNavigationProperty(string? fieldName, string? navigationPropertyName)
    {
        return EntityReferenceFieldAuthoring.FieldNameConflictsWithNavigationProperty(fieldName, navigationPropertyName);
    }

    /// <summary>
    /// The returned name differs by path. A foreign-key-shaped name returns the spelling inferred
    /// from the field, so "customerId" with a known "Customer" gives "customer". Any other name
    /// returns the known entity's own spelling.
    /// </summary>
    public static bool TryResolveReferencedEntityName(
        IReadOnlyCollection<string> knownEntityNames,
        string? fieldName,
        out string parentEntityName)
    {
        parentEntityName = string.Empty;
        if (string.IsNullOrWhiteSpace(fieldName))
        {
            return false;
        }

        // A foreign-key-shaped name never falls back to the direct match below, so "OrderId" fails
        // when no "Order" entity is known, even if an entity named "OrderId" exists.
        if (IsForeignKeyFieldName(fieldName))
        {
            var inferred = InferReferencedEntityName(fieldName);
            if (!knownEntityNames.Any(name => string.Equals(name, inferred, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            parentEntityName = inferred;
            return true;
        }

        var match = knownEntityNames.FirstOrDefault(
            name => string.Equals(name, fieldName, StringComparison.OrdinalIgnoreCase));
        if (match is null)
        {
            return false;
        }

        parentEntityName = match;
        return true;
    }

    public static bool TryParseEntityRelationDatatype(string? datatype, out string parentEntityName)
    {
        parentEntityName = string.Empty;
        if (string.IsNullOrWhiteSpace(datatype))
        {
            return false;
        }

        var trimmed = datatype.Trim();

        var prefix = trimmed.StartsWith(EntityRelationPrefix, StringComparison.OrdinalIgnoreCase)
            ? EntityRelationPrefix
            : trimmed.StartsWith(RelationPrefix, StringComparison.OrdinalIgnoreCase)
                ? RelationPrefix
                : null;
        if (prefix is null)
        {
            return false;
        }

        // Both the whole string and the remainder after the prefix are trimmed; " entity: Customer
        // " gives "Customer", while "relation:" alone gives false.
        parentEntityName = trimmed.Substring(prefix.Length).Trim();
        return !string.IsNullOrWhiteSpace(parentEntityName);
    }

    public static DataObject? FindEntity(Module module, string entityName)
    {
        // Gives the first entity whose name matches ignoring case, or null when none does.
        return module.DataObjects.FirstOrDefault(entity =>
            string.Equals(entity.Name, entityName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// True when the given scalar field is the FK column of any relation on <paramref name="entity"/>.
    /// </summary>
    public static bool HasRelationForForeignKey(DataObject entity, string foreignKeyFieldName)
    {
        // Child field names are compared ignoring case; relation fields without a child field
        // never match.
        return entity.Relations.Any(relation =>
            relation.Fields.Any(field =>
                string.Equals(field.ChildField?.Name, foreignKeyFieldName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Ensures navigation properties on relation endpoints.
    /// </summary>
    public static void RepairModuleRelationNavigationProperties(Module module)
    {
        // Unlike the other repair passes, this one runs for system entities too, and each relation
        // listed on an entity is visited.
        foreach (var entity in module.DataObjects.OfType<DataObject>())
        {
            foreach (var relation in entity.Relations)
            {
                EnsureRelationNavigationProperties(relation);
            }
        }
    }

    public static void EnsureRelationNavigationProperties(
        Relation relation,
        bool createNavToParent = true,
        bool createNavToChild = true)
    {
        // Nothing changes unless both endpoints are DataObjects. Each side can be turned off by
        // its flag and is left alone when the relation already has that navigation.
        if (relation.ChildEntity is not DataObject child
            || relation.ParentEntity is not DataObject parent)
        {
            return;
        }

        if (createNavToParent && relation.NavigationToParentProperty is null)
        {
            // A navigation already bound to this relation is reused, as is an unbound one named
            // after the parent. Adopting only sets the relation's reference and does not change
            // the property.
            var existingParentNav = child.GetNavigationProperties()
                .OfType<NavigationToParentDataObjectProperty>()
                .FirstOrDefault(property =>
                    ReferenceEquals(property.Relation, relation) ||
                    (property.Relation is null &&
                     string.Equals(property.Name, parent.Name, StringComparison.OrdinalIgnoreCase)));
            if (existingParentNav is not null)
            {
                relation.NavigationToParentProperty = existingParentNav;
            }
            else
            {
                // The new name is the parent's name, with "Link" added when that equals the
                // child's own name; e.g. a self-relation on "Node" gives "NodeLink".
                var toParentName = EnsureUniqueNavigationPropertyName(
                    child,
                    DistinctFromOwner(child, parent.Name),
                    relation);
                var navToParent = new NavigationToParentDataObjectProperty(relation)
                {
                    Name = toParentName
                };
                child.Properties.Add(navToParent);
                relation.NavigationToParentProperty = navToParent;
            }
        }

        if (!createNavToChild || relation.NavigationToChildProperty is not null)
        {
            return;
        }

        // The child-side name is "<Child>List", e.g. "OrderList", and it is matched the same way
        // as the parent side.
        var childListName = child.Name + "List";
        var existingChildNav = parent.GetNavigationProperties()
            .OfType<NavigationToChildDataObjectProperty>()
            .FirstOrDefault(property =>
                ReferenceEquals(property.Relation, relation) ||
                (property.Relation is null &&
                 string.Equals(property.Name, childListName, StringComparison.OrdinalIgnoreCase)));
        if (existingChildNav is not null)
        {
            relation.NavigationToChildProperty = existingChildNav;
            return;
        }

        // When nothing can be reused, a new navigation is added to the parent's properties and
        // linked to the relation.
        childListName = EnsureUniqueNavigationPropertyName(parent, childListName, relation);
        var navToChild = new NavigationToChildDataObjectProperty(relation)
        {
            Name = childListName
        };
        parent.Properties.Add(navToChild);
        relation.NavigationToChildProperty = navToChild;
    }

    private static string DistinctFromOwner(DataObject owner, string preferredName)
    {
        return string.Equals(preferredName, owner.Name, StringComparison.OrdinalIgnoreCase)
            ? preferredName + "Link"
            : preferredName;
    }

    private static string EnsureUniqueNavigationPropertyName(
        DataObject owner,
        string preferredName,
        Relation relation)
    {
        // Only a property whose name matches and that is not a navigation of this same relation
        // counts as a clash.
        if (!owner.Properties.Any(property =>
                string.Equals(property.Name, preferredName, StringComparison.OrdinalIgnoreCase)
                && !ReferenceEquals((property as NavigationDataObjectProperty)?.Relation, relation)))
        {
            return preferredName;
        }

        var firstChildFieldName = relation.Fields.FirstOrDefault()?.ChildField?.Name;
        var childFieldName = string.IsNullOrWhiteSpace(firstChildFieldName) ? "Relation" : firstChildFieldName;
        // On a clash the name becomes "<preferred>By<first child field>", or "...ByRelation" when
        // there is no child field. Any property with that name, this relation's own navigations
        // included, then adds 2, 3 and so on; e.g. "Customer" taken gives "CustomerByCustomerId",
        // then "CustomerByCustomerId2".
        var candidate = preferredName + "By" + childFieldName;
        var suffix = 2;
        while (owner.Properties.Any(property =>
                   string.Equals(property.Name, candidate, StringComparison.OrdinalIgnoreCase)))
        {
            candidate = preferredName + "By" + childFieldName + suffix;
            suffix++;
        }

        return candidate;
    }

    /// <summary>
    /// Always throws. The message points to cc_create_relation or an entity datatype when the
    /// inferred parent exists, and asks for that entity to be created first when it does not.
    /// </summary>
    public static void ThrowForeignKeyRequiresRelation(string fieldName, string childEntityName, Module module)
    {
        var referencedEntityName = InferReferencedEntityName(fieldName);
        var referencedExists = FindEntity(module, referencedEntityName) is not null;

        throw new McpToolException(
            "ForeignKeyFieldRequiresRelation",
            referencedExists
                ? $"Field '{fieldName}' on '{childEntityName}' looks like a foreign key to '{referencedEntityName}'. " +
                  $"Do not add it as a plain int field. Use cc_create_relation(parentEntity='{referencedEntityName}', " +
                  $"childEntity='{childEntityName}', childField='{fieldName}') or " +
                  $"cc_add_entity_field with datatype entity:{referencedEntityName}."
                : $"Field '{fieldName}' on '{childEntityName}' references entity '{referencedEntityName}', " +
                  $"which does not exist. Create entity '{referencedEntityName}' first, then use " +
                  $"cc_create_relation or datatype entity:{referencedEntityName}.",
            new
            {
                fieldName,
                childEntity = childEntityName,
                inferredParentEntity = referencedEntityName,
                referencedEntityExists = referencedExists
            });
    }
}
