/*
 * Repairs the field lists of a module's data queries so that path-based fields resolve against
 * their query's primary entity and carry canonical names. RepairModuleQueryFieldPaths walks each
 * query and skips those with a system primary entity or one of two named permission queries. For
 * the rest it removes path fields that do not resolve, adds dictionary display fields and repairs
 * field names and paths, then drops fields that share a name. Every old-to-new name change is
 * gathered into one case-insensitive map that is returned to the caller. Deduplication runs last
 * because renaming can make two fields share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.Data.DataQueries;

public static class QueryFieldPathAuthoring
{
    public static IReadOnlyDictionary<string, string> RepairModuleQueryFieldPaths(Module module)
    {
        // Keys compare case-insensitively, so if a later query renames the same old name, its new
        // name overwrites the earlier entry.
        var renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        foreach (var query in module.DataQueries)
        {
            if (ShouldSkipQueryFieldMutation(query))
            {
                continue;
            }

            // Unresolvable path fields are dropped before repair, so the repair step below only
            // sees path fields that already resolved.
            RemoveUnresolvableQueryFields(query);

            foreach (var rename in RepairInvalidQueryFieldPaths(query))
            {
                renames[rename.Key] = rename.Value;
            }

            RemoveDuplicateQueryFieldsByName(query);
        }

        return renames;
    }

    /// <summary>
    /// A null query, or one without a primary entity, returns false and is therefore not skipped.
    /// </summary>
    public static bool ShouldSkipQueryFieldMutation(DataQuery query)
    {
        if (query?.PrimaryEntity == null)
        {
            return false;
        }

        if (query.PrimaryEntity.IsSystem)
        {
            return true;
        }

        // Both query names are matched case-insensitively.
        return string.Equals(query.Name, "RolePermissionQuery", StringComparison.OrdinalIgnoreCase)
            || string.Equals(query.Name, "UserRoleQuery", StringComparison.OrdinalIgnoreCase);
    }

    public static void RemoveQueryFieldsByName(DataQuery query, params string[] fieldNames)
    {
        if (fieldNames.Length == 0)
        {
            return;
        }

        // Blank names are ignored and matching is case-insensitive; the ToArray snapshot lets the
        // loop remove items from the live collection.
        var names = new HashSet<string>(fieldNames.Where(name => !string.IsNullOrWhiteSpace(name)), StringComparer.OrdinalIgnoreCase);

        foreach (var property in query.Properties.ToArray())
        {
            if (names.Contains(property.Name))
            {
                query.Properties.Remove(property);
            }
        }
    }

    public static void RemoveUnresolvableQueryFields(DataQuery query)
    {
        // Only path fields are checked; other property kinds always stay.
        foreach (var pathProperty in query.Properties.OfType<PathDataQueryProperty>().ToArray())
        {
            if (!IsResolvableQueryPath(query, pathProperty))
            {
                query.Properties.Remove(pathProperty);
            }
        }
    }

    public static void RemoveDuplicateQueryFieldsByName(DataQuery query)
    {
        // Groups non-blank names case-insensitively and keeps only groups with two or more
        // members, e.g. "Name" and "NAME".
        foreach (var group in query.Properties
            .Where(property => !string.IsNullOrWhiteSpace(property.Name))
            .GroupBy(property => property.Name, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Skip(1).Any()))
        {
            // The first path field in the group that resolves is kept; if none resolves, the first
            // field in collection order is kept.
            var keeper = group.FirstOrDefault(property => property is PathDataQueryProperty pathProperty && IsResolvableQueryPath(query, pathProperty))
                ?? group.First();

            foreach (var property in group.Where(property => !ReferenceEquals(property, keeper)))
            {
                query.Properties.Remove(property);
            }
        }
    }

    public static IReadOnlyDictionary<string, string> RepairInvalidQueryFieldPaths(DataQuery query)
    {
        // Stays empty when there is no primary entity; otherwise it collects renames from both
        // legacy and misnamed repairs.
        var renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var primaryEntity = query.PrimaryEntity;
        if (primaryEntity == null)
        {
            return renames;
        }

        // Adding the child-collection display fields first lets ApplyRepairedPath find an existing
        // field with the corrected name and remove the legacy field instead of renaming it.
        EnsureChildCollectionDictionaryDisplayFields(query, primaryEntity);

        foreach (var pathProperty in query.Properties.OfType<PathDataQueryProperty>().ToArray())
        {
            var oldName = pathProperty.Name;
            // A true result may mean the field was removed from the query, so the loop moves on
            // without touching it again.
            if (TryRepairLegacySelfDictionaryField(query, primaryEntity, pathProperty, renames))
            {
                continue;
            }

            // oldName was captured before any repair attempt, so the rename map records the name
            // the field had on entry.
            RepairMisnamedPathField(pathProperty, renames, oldName);
            if (!IsResolvableQueryPath(query, pathProperty))
            {
                // After renaming, the new name may now match the self-referential pattern, so the
                // legacy repair is tried once more.
                TryRepairLegacySelfDictionaryField(query, primaryEntity, pathProperty, renames);
            }
        }

        return renames;
    }

    public static void EnsureChildCollectionDictionaryDisplayFields(DataQuery query, IDataObject primaryEntity)
    {
        foreach (var childNavigation in primaryEntity.GetNavigationProperties().OfType<NavigationToChildDataObjectProperty>())
        {
            TryAddChildCollectionDictionaryDisplayField(query, primaryEntity, childNavigation);
        }
    }

    public static bool TryAddNavigationDictionaryDisplayField(
        DataQuery query,
        IDataObject primaryEntity,
        INavigationDataObjectProperty navigationProperty)
    {
        // Only parent navigations can yield a display field; any other navigation returns false.
        if (navigationProperty is not NavigationToParentDataObjectProperty parentNavigation)
        {
            return false;
        }

        return TryAddNavigationDictionaryDisplayField(query, primaryEntity, parentNavigation);
    }

    public static bool TryAddNavigationDictionaryDisplayField(
        DataQuery query,
        IDataObject primaryEntity,
        NavigationDataObjectProperty navigationProperty)
    {
        if (navigationProperty is not NavigationToParentDataObjectProperty)
        {
            return false;
        }

        // A field is added only for a parent that exists, is not the primary entity itself, is not
        // a system entity and has the Dictionary domain type.
        var parentEntity = navigationProperty.Relation?.ParentEntity;
        if (parentEntity == null
            || ReferenceEquals(parentEntity, primaryEntity)
            || parentEntity.IsSystem
            || parentEntity.DomainType != Contracts.Domain.DomainEntityType.Dictionary)
        {
            return false;
        }

        var displayProperty = GetDisplayNameProperty(parentEntity);
        if (displayProperty == null)
        {
            return false;
        }

        // For example, a parent named Country with display property Name gives "Country_Name", and
        // the display name becomes the parent's display name plus the property's lower-cased
        // display name.
        var fieldName = parentEntity.Name + "_" + displayProperty.Name;
        if (QueryHasField(query, fieldName))
        {
            return false;
        }

        // The path is one navigation hop from the primary entity to the parent, then the display
        // property.
        var path = new DataObjectPropertyPath(displayProperty, new INavigationDataObjectProperty[] { navigationProperty });
        query.Properties.Add(
            new PathDataQueryProperty(path)
            {
                Name = fieldName,
                DisplayName = parentEntity.DisplayName + " " + displayProperty.DisplayName.ToLower()
            });

        return true;
    }

    public static bool TryAddChildCollectionDictionaryDisplayField(
        DataQuery query,
        IDataObject primaryEntity,
        NavigationToChildDataObjectProperty childNavigation)
    {
        // The child entity reached through the collection navigation is scanned for its own parent
        // navigations to dictionary entities.
        var childEntity = childNavigation.Relation?.ChildEntity;
        if (childEntity == null || childEntity.IsSystem)
        {
            return false;
        }

        var addedAny = false;
        foreach (var parentNavigation in childEntity.GetNavigationProperties().OfType<NavigationToParentDataObjectProperty>())
        {
            var parentEntity = parentNavigation.Relation?.ParentEntity;
            if (parentEntity == null
                || parentEntity.IsSystem
                || parentEntity.DomainType != Contracts.Domain.DomainEntityType.Dictionary)
            {
                continue;
            }

            var displayProperty = GetDisplayNameProperty(parentEntity);
            if (displayProperty == null)
            {
                continue;
            }

            // The path text is child navigation, parent navigation and display property joined
            // with dots, e.g. "Orders.Status.Name", parsed from the primary entity.
            if (!TryBuildChildCollectionDictionaryPath(primaryEntity, childNavigation.Name, parentNavigation.Name, displayProperty.Name, out var parsed))
            {
                continue;
            }

            // The same GetPath call is used in RepairMisnamedPathField and ApplyRepairedPath, so
            // fields added here already carry the name the repair would give them.
            var fieldName = parsed.GetPath("_", null, false, false, "Origin");
            if (string.IsNullOrWhiteSpace(fieldName) || QueryHasField(query, fieldName))
            {
                continue;
            }

            // The field is also skipped when a flat field named after the dictionary, such as
            // "Status_Name", already exists.
            var dictionaryFieldName = parentEntity.Name + "_" + displayProperty.Name;
            if (QueryHasField(query, dictionaryFieldName))
            {
                continue;
            }

            query.Properties.Add(
                new PathDataQueryProperty(parsed)
                {
                    Name = fieldName,
                    DisplayName = parentEntity.DisplayName + " " + displayProperty.DisplayName.ToLower()
                });
            addedAny = true;
        }

        return addedAny;
    }

    private static bool TryRepairLegacySelfDictionaryField(
        DataQuery query,
        IDataObject primaryEntity,
        PathDataQueryProperty pathProperty,
        IDictionary<string, string> renames)
    {
        // Only names of the form "<PrimaryEntityName>_<field>" qualify; for a primary entity
        // Status, "Status_Name" yields the display field "Name".
        if (!TryParseSelfReferentialFieldName(primaryEntity.Name, pathProperty.Name, out var displayFieldName))
        {
            return false;
        }

        // Looks for a child collection whose child has a parent navigation to an entity with the
        // primary entity's own name, then rebuilds the field as a path through that child.
        if (!TryBuildChildCollectionDictionaryPathForDictionaryEntity(
                primaryEntity,
                primaryEntity.Name,
                displayFieldName,
                out var parsedMulti,
                out _))
        {
            return false;
        }

        // parsedMulti is non-null here because the builder returns true only when parsing produced
        // a property.
        return ApplyRepairedPath(
            query,
            pathProperty,
            parsedMulti!,
            renames);
    }

    /// <summary>
    /// Make an existing path field's Name canonical for its path. No-op when already canonical.
    /// </summary>
    private static void RepairMisnamedPathField(PathDataQueryProperty pathProperty, IDictionary<string, string> renames, string oldName)
    {
        if (pathProperty.Path == null)
        {
            return;
        }

        // The canonical name is derived from the path itself, with underscore separators.
        var fieldName = pathProperty.Path.GetPath("_", null, false, false, "Origin");

        if (string.IsNullOrWhiteSpace(fieldName) || string.Equals(pathProperty.Name, fieldName, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        pathProperty.Name = fieldName;
        // A field with a blank original name is renamed but leaves no entry in the map.
        if (!string.IsNullOrWhiteSpace(oldName))
        {
            renames[oldName] = fieldName;
        }
    }

    private static bool ApplyRepairedPath(
        DataQuery query,
        PathDataQueryProperty pathProperty,
        DataObjectPropertyPath parsed,
        IDictionary<string, string> renames)
    {
        var newName = parsed.GetPath("_", null, false, false, "Origin");
        if (string.IsNullOrWhiteSpace(newName))
        {
            return false;
        }

        var oldName = pathProperty.Name;
        // Searches the other path fields for one that already has the corrected name, compared
        // case-insensitively.
        var equivalent = query.Properties.OfType<PathDataQueryProperty>()
            .FirstOrDefault(property =>
                !ReferenceEquals(property, pathProperty)
                && string.Equals(property.Name, newName, StringComparison.OrdinalIgnoreCase));

        // If the corrected field already exists, remove the legacy field.
        if (equivalent != null)
        {
            // The display name of the field being dropped is carried over only when the surviving
            // field has none.
            if (string.IsNullOrWhiteSpace(equivalent.DisplayName) && !string.IsNullOrWhiteSpace(pathProperty.DisplayName))
            {
                equivalent.DisplayName = pathProperty.DisplayName;
            }

            if (!string.IsNullOrWhiteSpace(oldName))
            {
                renames[oldName] = newName;
            }

            // Returns true after removal, so the caller does not repair this field any further.
            query.Properties.Remove(pathProperty);
            return true;
        }

        // Otherwise the field takes the new path and name; a rename is recorded only when the name
        // actually changes, ignoring case.
        pathProperty.Path = parsed;
        pathProperty.Name = newName;
        if (!string.IsNullOrWhiteSpace(oldName) && !string.Equals(oldName, newName, StringComparison.OrdinalIgnoreCase))
        {
            renames[oldName] = newName;
        }

        // The result reports whether the rewritten path resolves, not whether anything changed.
        return IsResolvableQueryPath(query, pathProperty);
    }

    private static bool IsResolvableQueryPath(DataQuery query, PathDataQueryProperty property)
    {
        // A field without a path or without a target property counts as unresolvable without being
        // parsed.
        if (property.Path == null || property.DataObjectProperty == null)
        {
            return false;
        }

        var pathText = property.FullPath;
        if (string.IsNullOrWhiteSpace(pathText))
        {
            return false;
        }

        try
        {
            // The path text is parsed again with '.' separators from the query's primary entity,
            // and any exception counts as unresolvable.
            var parsed = DataObjectPropertyPath.Parse(pathText, query.PrimaryEntity, '.');
            return parsed?.Property != null;
        }
        catch
        {
            return false;
        }
    }

    private static bool TryBuildChildCollectionDictionaryPathForDictionaryEntity(
        IDataObject primaryEntity,
        string dictionaryEntityName,
        string displayFieldName,
        out DataObjectPropertyPath? parsed,
        out string? childNavigationName)
    {
        parsed = null;
        childNavigationName = null;

        // The first matching child and parent navigation pair in enumeration order wins, and its
        // child navigation name is reported through the out parameter.
        foreach (var childNavigation in primaryEntity.GetNavigationProperties().OfType<NavigationToChildDataObjectProperty>())
        {
            var childEntity = childNavigation.Relation?.ChildEntity;
            if (childEntity == null)
            {
                continue;
            }

            foreach (var parentNavigation in childEntity.GetNavigationProperties().OfType<NavigationToParentDataObjectProperty>())
            {
                // The parent entity is matched by name, case-insensitively, not by reference.
                if (!string.Equals(parentNavigation.Relation?.ParentEntity?.Name, dictionaryEntityName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (TryBuildChildCollectionDictionaryPath(
                        primaryEntity,
                        childNavigation.Name,
                        parentNavigation.Name,
                        displayFieldName,
                        out parsed))
                {
                    childNavigationName = childNavigation.Name;
                    return true;
                }
            }
        }

        return false;
    }

    private static bool TryBuildChildCollectionDictionaryPath(
        IDataObject primaryEntity,
        string childNavigationName,
        string parentNavigationName,
        string displayFieldName,
        out DataObjectPropertyPath? parsed)
    {
        parsed = null;
        // For example, "Orders", "Status" and "Name" give "Orders.Status.Name", resolved from
        // primaryEntity.
        var pathText = childNavigationName + "." + parentNavigationName + "." + displayFieldName;

        try
        {
            parsed = DataObjectPropertyPath.Parse(pathText, primaryEntity, '.');
            return parsed?.Property != null;
        }
        catch
        {
            return false;
        }
    }

    private static Contracts.DataObjects.IPlainDataObjectProperty? GetDisplayNameProperty(IDataObject entity)
    {
        // A property whose domain type is DisplayName is preferred, then a property named "Name"
        // in any case; null if neither exists.
        return entity.GetPlainProperties().FirstOrDefault(property => property.DomainType == Contracts.Domain.DomainFieldType.DisplayName)
            ?? entity.GetPlainProperties().FirstOrDefault(property => string.Equals(property.Name, "Name", StringComparison.OrdinalIgnoreCase));
    }

    private static bool QueryHasField(DataQuery query, string fieldName)
    {
        // Checks every property kind, not only path fields, comparing names case-insensitively.
        return query.Properties.Any(property => string.Equals(property.Name, fieldName, StringComparison.OrdinalIgnoreCase));
    }

    private static bool TryParseSelfReferentialFieldName(string primaryEntityName, string queryFieldName, out string fieldName)
    {
        fieldName = string.Empty;

        // The split is at the first underscore, which may not be first or last: "Status_Name"
        // gives prefix "Status" and field "Name", "A_B_C" gives field "B_C", and "_Name" and
        // "Status_" fail.
        var underscoreIndex = queryFieldName.IndexOf('_');
        if (underscoreIndex <= 0 || underscoreIndex >= queryFieldName.Length - 1)
        {
            return false;
        }

        if (!string.Equals(queryFieldName.Substring(0, underscoreIndex), primaryEntityName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        fieldName = queryFieldName.Substring(underscoreIndex + 1);
        return !string.IsNullOrWhiteSpace(fieldName);
    }
}
