/*
 * Builds and repairs data queries, screens, entity groups and relations inside a module, changing
 * the module's collections in place. Query fields are property paths resolved against the query's
 * primary entity, so that entity must be set before any path field is added, and the "Id" key
 * field is added ahead of the other plain properties. Screens are found by case-insensitive name
 * and matched to a query by naming rules. Their content is then cleared, regenerated by
 * _domainGenerationService and passed to ScreenCrudActionAuthoring.RepairScreen. Entity groups and
 * queries are reused when a matching one already exists, and created and added to the module
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService
{
    /// <summary>
    /// Adds a plain property path query field for each data object property that is not already
    /// represented in the query. The entity must already be assigned because DataObjectPropertyPath
    /// cannot resolve a path without it.
    /// </summary>
    public int PopulateQueryFieldsFromEntity(DataQuery query, bool skipExisting = true)
    {
        // Returns 0 without changes when the primary entity is null or is not a DataObject.
        if (query.PrimaryEntity is not DataObject entity)
        {
            return 0;
        }

        // With skipExisting false the set starts empty, so names already on the query are not
        // checked and each plain property is added again next to them.
        var usedNames = skipExisting
            ? query.Properties.Select(p => p.Name).ToHashSet(StringComparer.OrdinalIgnoreCase)
            : new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Passing usedNames lets the key field record "Id" in the same set; it counts as one added
        // field only when it was really added.
        var added = EnsureQueryPrimaryKeyField(query, usedNames) ? 1 : 0;

        // Sorting by name gives a stable, alphabetical field order.
        foreach (var prop in entity.GetPlainProperties().OrderBy(p => p.Name))
        {
            if (string.Equals(prop.Name, "Id", StringComparison.OrdinalIgnoreCase))
            {
                continue; // covered by the generated primary-key field above
            }

            // HashSet.Add returns false for a case-insensitive duplicate, so "name" is skipped
            // when "Name" is already used.
            if (!usedNames.Add(prop.Name))
            {
                continue; // already present
            }

            // AddQueryPathField throws McpToolException for a path that does not resolve. Catching
            // it lets the loop go on, and added counts only the fields actually appended.
            try
            {
                AddQueryPathField(query, prop.Name, prop.Name);
                added++;
            }
            catch (McpToolException)
            {
                // Skip properties whose path does not resolve.
            }
        }

        return added;
    }

    /// <summary>
    /// Rebuilds an existing screen from its bound DataQuery, discarding the old content and
    /// generating fresh layout and block fields. Useful after a query is updated with new fields.
    /// </summary>
    /// <param name="module">The module that owns the screen and query.</param>
    /// <param name="screenName">The name of the screen to rebuild.</param>
    /// <returns>The rebuilt screen model.</returns>
    public Screen RebuildCrudScreenFromQuery(Module module, string screenName)
    {
        // Searches every screen group; the first case-insensitive name match wins.
        var screen = module.ScreenGroups
            .SelectMany(g => g.Screens)
            .FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException(
                "ScreenNotFound",
                $"Screen '{screenName}' was not found.",
                new { screenName });

        // Tries the naming rules first. If none match, it falls back to the first DataQuery bound
        // as a block region's data source and throws ScreenQueryMissing when there is none.
        var query = ResolveQueryForScreen(module, screenName);
        query ??= screen.GetBlockRegions()
            .Select(r => r.ScreenBlock?.DataSource)
            .OfType<DataQuery>()
            .FirstOrDefault()
            ?? throw new McpToolException("ScreenQueryMissing", $"Screen '{screenName}' has no query data source.");

        RebuildScreenContentFromQuery(module, screen, query);

        return screen;
    }

    /// <summary>
    /// Repairs existing empty data screens after query fields have been added or changed.
    /// This is intentionally conservative: a screen is rebuilt only when it currently has no
    /// bound fields and a matching query can be resolved for it.
    /// </summary>
    public int RepairEmptyScreenLayoutsFromQueries(Module module, string? screenGroupName)
    {
        // Counts only screens that were actually rebuilt.
        var repaired = 0;
        foreach (var group in GetScreenGroupsForRepair(module, screenGroupName))
        {
            // Loops over an array copy, so changes to group.Screens during a rebuild do not
            // disturb the iteration.
            foreach (var screen in group.Screens.ToArray())
            {
                // Screens that already show bound fields are left alone, so manual layouts are
                // never overwritten.
                if (!IsEffectivelyEmptyScreen(screen))
                {
                    continue;
                }

                var query = ResolveQueryForScreen(module, screen.Name);
                if (query is null)
                {
                    continue;
                }

                // Adds the key field before generation so the rebuilt content can include it.
                EnsureQueryPrimaryKeyField(query);

                // Pairs by convention: screen "Customer" looks for wizard "CustomerWizard", whose
                // pages are refreshed before the screen is rebuilt.
                var wizardName = $"{screen.Name}Wizard";
                var wizard = module.Wizards.FirstOrDefault(w => string.Equals(w.Name, wizardName, StringComparison.OrdinalIgnoreCase));
                if (wizard is not null)
                {
                    _domainGenerationService.PopulateWizardPages(module, wizard);
                }

                RebuildScreenContentFromQuery(module, screen, query);
                repaired++;
            }
        }

        return repaired;
    }

    private static IEnumerable<ScreenGroup> GetScreenGroupsForRepair(Module module, string? screenGroupName)
    {
        // A null or blank name selects all groups. An unknown name selects none, and the repair
        // then returns 0.
        if (string.IsNullOrWhiteSpace(screenGroupName))
        {
            return module.ScreenGroups;
        }

        return module.ScreenGroups.Where(g =>
            string.Equals(g.Name, screenGroupName, StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsEffectivelyEmptyScreen(Screen screen)
    {
        return CountScreenBoundFields(screen) == 0;
    }

    private static DataQuery? ResolveQueryForScreen(Module module, string screenName)
    {
        // For screen "Orders" this tries a query named "OrdersQuery", then "Orders", then the
        // first query whose primary entity is named "Orders"; it returns null if all three fail.
        foreach (var candidate in new[] { $"{screenName}Query", screenName })
        {
            var query = module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, candidate, StringComparison.OrdinalIgnoreCase));
            if (query is not null)
            {
                return query;
            }
        }

        return module.DataQueries.FirstOrDefault(q =>
            string.Equals(q.PrimaryEntity?.Name, screenName, StringComparison.OrdinalIgnoreCase));
    }

    private void RebuildScreenContentFromQuery(Module module, Screen screen, DataQuery query)
    {
        // A query with fields but no entity adopts the data object named like the screen when one
        // exists; otherwise it keeps a null entity.
        if (query.PrimaryEntity is null && query.Properties.Count > 0)
        {
            var entityName = screen.Name;
            var entity = module.DataObjects.FirstOrDefault(e =>
                string.Equals(e.Name, entityName, StringComparison.OrdinalIgnoreCase));
            if (entity is not null)
            {
                query.PrimaryEntity = entity;
            }
        }

        // Old children are removed first, so the screen ends with exactly one generated root. CRUD
        // actions are then repaired against that new content.
        screen.Content.Children.Clear();
        var content = _domainGenerationService.CreateScreenContent(query, module);
        screen.Content.Children.Add(content);
        ScreenCrudActionAuthoring.RepairScreen(module, screen);
    }

    /// <summary>
    /// Creates a custom screen from an explicit layout tree and data provider.
    /// </summary>
    public Screen CreateCustomScreen(
        Module module,
        string screenName,
        string screenGroup,
        string? displayName,
        ScreenLayoutNodeSpec layout,
        string? defaultQueryName,
        string? wizardName)
    {
        // The group is resolved by name before the layout is built into it.
        var group = EnsureScreenGroup(module, screenGroup);

        return ScreenLayoutAuthoring.CreateCustomScreen(
            module,
            group,
            screenName,
            displayName,
            layout,
            defaultQueryName,
            wizardName,
            _domainGenerationService);
    }

    public Screen CreateThreeZoneScreen(
        Module module,
        ThreeZoneScreenRequest request)
    {
        // Same group resolution as for custom screens, driven by request.ScreenGroup.
        var group = EnsureScreenGroup(module, request.ScreenGroup);
        return ScreenLayoutAuthoring.CreateThreeZoneScreen(module, group, request, _domainGenerationService);
    }

    /// <summary>
    /// Describes the current root screen layout and existing block bindings.
    /// </summary>
    public object DescribeScreenLayout(Module module, string screenName)
    {
        // Throws ScreenNotFound when no group holds a screen of that name.
        var screen = module.ScreenGroups
            .SelectMany(g => g.Screens)
            .FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException("ScreenNotFound", $"Screen '{screenName}' was not found.");

        return ScreenLayoutAuthoring.DescribeScreenLayout(screen);
    }

    /// <summary>
    /// Synchronizes the named block region of a screen with the given fields.
    /// </summary>
    public int SyncScreenBlockFields(
        Module module,
        string screenName,
        string regionName,
        IReadOnlyList<string> fieldNames)
    {
        var screen = module.ScreenGroups
            .SelectMany(g => g.Screens)
            .FirstOrDefault(s => string.Equals(s.Name, screenName, StringComparison.OrdinalIgnoreCase))
            ?? throw new McpToolException("ScreenNotFound", $"Screen '{screenName}' was not found.");

        // Returns whatever count SyncBlockFields reports for the region.
        return ScreenLayoutAuthoring.SyncBlockFields(screen, regionName, fieldNames, _domainGenerationService);
    }

    /// <summary>
    /// Ensures that the named domain entity group exists.
    /// </summary>
    public DomainEntityGroup EnsureEntityGroup(Module module, string groupName, string? displayNameOverride = null)
    {
        // The caption comes from the trimmed override, or else from the raw group name before it
        // is normalized.
        var localizedCaption = !string.IsNullOrWhiteSpace(displayNameOverride)
            ? displayNameOverride.Trim()
            : groupName;

        // Falls back to "EntityGroup" when normalization yields null.
        groupName = NormalizeOptionalTechnicalIdentifier(groupName, "EntityGroup", "entity.group") ?? "EntityGroup";
        var displayName = McpArtifactNamingRules.NormalizeUserDisplayName(localizedCaption, groupName);

        // An existing group matches by normalized name, by normalized display name or by raw
        // caption, all case-insensitive.
        var group = module.DomainEntityGroups.Groups.OfType<DomainEntityGroup>().FirstOrDefault(g =>
            string.Equals(g.Name, groupName, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(g.DisplayName, displayName, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(g.DisplayName, localizedCaption, StringComparison.OrdinalIgnoreCase));
        if (group is not null)
        {
            // The stored name is always replaced with the normalized one. The display name is
            // replaced only when it is blank, equals the name, or the caption contains a non-ASCII
            // letter.
            group.Name = groupName;
            if (string.IsNullOrWhiteSpace(group.DisplayName) ||
                string.Equals(group.DisplayName, group.Name, StringComparison.OrdinalIgnoreCase) ||
                McpArtifactNamingRules.ContainsNonAsciiLetter(localizedCaption))
            {
                group.DisplayName = displayName;
            }
            return group;
        }

        // A new group uses the display name as its description too.
        group = new DomainEntityGroup
        {
            Name = groupName,
            DisplayName = displayName,
            Description = displayName
        };
        module.DomainEntityGroups.Groups.Add(group);
        return group;
    }

    public DataQuery CreateQuery(Module module, string name, string sourceEntity)
    {
        // Both names must pass the ASCII identifier check before anything is looked up.
        McpArtifactNamingRules.RequireAsciiIdentifier(name, "query.name");
        McpArtifactNamingRules.RequireAsciiIdentifier(sourceEntity, "query.sourceEntity");

        var existing = module.DataQueries
            .FirstOrDefault(q => string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase));
        // An existing query of that name is reused whatever its source entity. Fields are only
        // filled in when it has none besides "Id".
        if (existing is not null)
        {
            EnsureQueryFieldsForScreen(module, existing);
            return existing;
        }

        var entity = DescribeEntity(module, sourceEntity);
        var query = new DataQuery { Name = name, PrimaryEntity = entity };
        // The key field goes in first. PopulateQueryFieldsFromEntity then sees "Id" as existing
        // and does not add it again.
        EnsureQueryPrimaryKeyField(query, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        PopulateQueryFieldsFromEntity(query);
        module.DataQueries.Add(query);
        return query;
    }

    private void EnsureQueryFieldsForScreen(Module module, DataQuery query)
    {
        if (query.PrimaryEntity is null)
        {
            return;
        }

        // Any field not named "Id" counts as an exposed field.
        var hasExposedFields = query.Properties.Count(property =>
            !string.Equals(property.Name, "Id", StringComparison.OrdinalIgnoreCase)) > 0;

        if (!hasExposedFields)
        {
            PopulateQueryFieldsFromEntity(query);
        }
    }

    public bool EnsureQueryPrimaryKeyField(DataQuery query, ISet<string>? existingNames = null)
    {
        if (query.PrimaryEntity is not DataObject entity)
        {
            return false;
        }

        // Without a caller set, one is built from the current fields. A caller's set also gains
        // "Id", so later duplicate checks stay in step.
        existingNames ??= query.Properties.Select(p => p.Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (existingNames.Contains("Id"))
        {
            return false;
        }

        // Nothing is added unless the entity really has a plain property named "Id".
        var idProperty = entity.GetPlainProperties()
            .FirstOrDefault(p => string.Equals(p.Name, "Id", StringComparison.OrdinalIgnoreCase));
        if (idProperty is null)
        {
            return false;
        }

        AddQueryPathField(query, "Id", "Id");
        existingNames.Add("Id");
        return true;
    }

    public PathDataQueryProperty AddQueryNavigationDisplayField(DataQuery query, string navigationPropertyName, string displayFieldName, string? queryFieldName = null)
    {
        // For "Customer" and "Name" the path is "Customer.Name", and the default field name is
        // "Customer_Name".
        var path = $"{navigationPropertyName}.{displayFieldName}";
        return AddQueryPathField(query, path, queryFieldName ?? $"{navigationPropertyName}_{displayFieldName}");
    }

    public PathDataQueryProperty AddQueryPathField(DataQuery query, string path, string? fieldName = null)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new McpToolException(
                "InvalidQueryPath",
                "Path cannot be null or empty.",
                new { query = query.Name, path });
        }

        DataObjectPropertyPath propertyPath;
        try
        {
            // A null result, InvalidOperationException or ArgumentException from parsing all end
            // as the same InvalidQueryPath error.
            propertyPath = DataObjectPropertyPath.TryParse(path, query.PrimaryEntity!, '.')
                ?? throw new InvalidOperationException($"Path '{path}' does not resolve.");
        }
        catch (Exception ex) when (ex is InvalidOperationException or ArgumentException)
        {
            throw new McpToolException(
                "InvalidQueryPath",
                $"Path '{path}' does not resolve.",
                new { query = query.Name, path });
        }

        // With no field name given, the name is generated from the resolved path by GetPath.
        var field = new PathDataQueryProperty(propertyPath)
        {
            Name = string.IsNullOrWhiteSpace(fieldName)
                ? propertyPath.GetPath("_", null, false, false, "Origin")
                : fieldName,
        };

        query.Properties.Add(field);
        return field;
    }

    public ComputedDataQueryProperty AddQueryExpressionField(Module module, DataQuery query, string fieldName, string expression, string datatype)
    {
        var computed = new ComputedDataQueryProperty
        {
            Name = fieldName,
            Expression = expression,
            ExpressionType = Data.Contracts.Expressions.ExpressionType.Plain,
        };
        // The datatype text is resolved against the module's types. The expression itself is
        // stored as plain text without validation here.
        computed.SetDataType(new SolveLix.DatatypeSystem.Contracts.DataTypeHandle(
            McpDataTypeResolver.Resolve(module, datatype), false, false));
        query.Properties.Add(computed);
        return computed;
    }

    public Relation CreateRelation(
        Module module,
        string parentEntity,
        string childEntity,
        string parentField,
        string childField,
        bool createNavToParent,
        bool createNavToChild)
    {
        var definition = new RelationDefinition
        {
            ParentEntity = parentEntity,
            ChildEntity = childEntity,
            ParentField = parentField,
            ChildField = childField,
            CreateNavToParent = createNavToParent,
            CreateNavToChild = createNavToChild,
        };
        // After the upsert, the relation is read back from the child entity by parent name and
        // child field. First throws if no such relation is found.
        UpsertRelation(module, definition);
        return DescribeEntity(module, childEntity).Relations.First(r =>
            string.Equals(r.ParentEntity?.Name, parentEntity, StringComparison.OrdinalIgnoreCase) &&
            r.Fields.Any(f => string.Equals(f.ChildField?.Name, childField, StringComparison.OrdinalIgnoreCase)));
    }
}
