/*
 * Selects user-authored entities, queries, wizards and screens of a module by exact name, name
 * prefix or keyword, then grows that selection through naming links until it stops changing.
 * Keywords come from the request plus terms pulled from its free-text hint. Plan returns the
 * selected names and leaves the module unchanged. Delete builds the same selection, removes each
 * artifact and the relations of removed entities, drops screen groups left empty and then runs the
 * folder, screen-block and CRUD-action repair routines. Artifacts flagged IsSystem are never
 * selected, neither at seeding nor during expansion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.Data;

public sealed class ArtifactDeletionRequest
{
    /// <summary>
    /// Compared case-insensitively against the Name of every artifact kind, not only entities.
    /// </summary>
    public IReadOnlyList<string> EntityNames { get; set; }
    public IReadOnlyList<string> Keywords { get; set; }
    /// <summary>
    /// Matched with a case-insensitive StartsWith; a blank prefix disables this test.
    /// </summary>
    public string NamePrefix { get; set; }
    /// <summary>
    /// Tokenized by DeleteHintTokenizer and merged into Keywords before matching.
    /// </summary>
    public string Hint { get; set; }
}

/// <summary>
/// Each list holds distinct names sorted ascending and defaults to an empty array, so it is never
/// null.
/// </summary>
public sealed class ArtifactDeletionPlan
{
    public IReadOnlyList<string> Screens { get; set; } = Array.Empty<string>();
    public IReadOnlyList<string> Wizards { get; set; } = Array.Empty<string>();
    public IReadOnlyList<string> Queries { get; set; } = Array.Empty<string>();
    public IReadOnlyList<string> Entities { get; set; } = Array.Empty<string>();
}

public static class ArtifactDeletionAuthoring
{
    public static ArtifactDeletionPlan Plan(Module module, ArtifactDeletionRequest request)
    {
        // Enrichment writes to the request's Keywords, so working on a copy keeps the caller's
        // object unchanged.
        request = CloneRequest(request);
        EnrichRequestFromHint(request, request.Hint);
        var closure = BuildClosure(module, request);
        return ToPlan(closure);
    }

    public static ArtifactDeletionPlan Delete(Module module, ArtifactDeletionRequest request)
    {
        request = CloneRequest(request);
        EnrichRequestFromHint(request, request.Hint);
        var closure = BuildClosure(module, request);

        // Each screen is removed through the group it was found in, which is why the closure
        // stores the pair.
        foreach (var (group, screen) in closure.Screens)
            group.Screens.Remove(screen);

        foreach (var wizard in closure.Wizards.ToArray())
            module.Wizards.Remove(wizard);

        foreach (var query in closure.Queries.ToArray())
            module.DataQueries.Remove(query);

        // Relations touching the entity are detached before the entity itself is removed.
        foreach (var entity in closure.Entities.ToArray())
            RemoveEntity(module, entity);

        // Runs only after every removal so that groups emptied by any step are caught; the repair
        // calls that follow then see the final module.
        RemoveEmptyScreenGroups(module);
        ModuleTreeFolderRepair.RepairSectionMirrorFolders(module);
        ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module);
        ScreenCrudActionAuthoring.RepairModuleScreens(module);
        return ToPlan(closure);
    }

    /// <summary>
    /// Trims given keywords, skips blank ones, folds case-insensitive duplicates (the first
    /// spelling wins) and sorts the result; for example [" Invoice", "invoice", ""] with no hint
    /// terms becomes ["Invoice"].
    /// </summary>
    public static void EnrichRequestFromHint(ArtifactDeletionRequest request, string hintText)
    {
        var keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (request.Keywords != null)
        {
            foreach (var keyword in request.Keywords)
            {
                if (!string.IsNullOrWhiteSpace(keyword))
                    keywords.Add(keyword.Trim());
            }
        }

        foreach (var term in DeleteHintTokenizer.ExtractTerms(hintText))
            keywords.Add(term);

        // Null rather than an empty array, so Matches skips the keyword test entirely.
        request.Keywords = keywords.Count > 0
            ? keywords.OrderBy(name => name).ToArray()
            : null;
    }

    /// <summary>
    /// Copies the lists into new arrays so later reassignment cannot affect the caller's request.
    /// </summary>
    private static ArtifactDeletionRequest CloneRequest(ArtifactDeletionRequest request)
    {
        return new ArtifactDeletionRequest
        {
            EntityNames = request.EntityNames?.ToArray(),
            Keywords = request.Keywords?.ToArray(),
            NamePrefix = request.NamePrefix,
            Hint = request.Hint
        };
    }

    private static DeletionClosure BuildClosure(Module module, ArtifactDeletionRequest request)
    {
        var closure = new DeletionClosure();

        foreach (var entity in module.DataObjects.Where(entity => !entity.IsSystem))
        {
            // Only entities also test keywords against their display name and domain group name;
            // the other kinds test the name alone.
            if (Matches(entity.Name, request, entity.DisplayName, entity.DomainGroup?.Name))
                closure.Entities.Add(entity);
        }

        foreach (var query in module.DataQueries.Where(query => !query.IsSystem))
        {
            if (Matches(query.Name, request))
                closure.Queries.Add(query);
        }

        foreach (var wizard in module.Wizards.Where(wizard => !wizard.IsSystem))
        {
            if (Matches(wizard.Name, request))
                closure.Wizards.Add(wizard);
        }

        foreach (var group in module.ScreenGroups)
        {
            foreach (var screen in group.Screens.Where(screen => !screen.IsSystem))
            {
                if (Matches(screen.Name, request))
                    closure.Screens.Add((group, screen));
            }
        }

        ExpandClosure(module, closure);
        return closure;
    }

    /// <summary>
    /// Repeats full passes until one adds nothing; sets only grow and the module is finite, so the
    /// loop ends. For example, entity "Order" pulls in "OrderQuery", "OrderWizard" and any screen
    /// named "Order", while wizard "InvoiceWizard" pulls in entity "Invoice", whose "InvoiceQuery"
    /// joins on the next pass.
    /// </summary>
    private static void ExpandClosure(Module module, DeletionClosure closure)
    {
        var changed = true;
        while (changed)
        {
            changed = false;

            foreach (var query in closure.Queries.ToArray())
            {
                // A query's primary entity is added only when it is a DataObject.
                if (query.PrimaryEntity is DataObject entity && !entity.IsSystem && closure.Entities.Add(entity))
                    changed = true;
            }

            foreach (var entity in closure.Entities.ToArray())
            {
                // Only the first query with the conventional name is taken.
                var query = module.DataQueries.FirstOrDefault(q =>
                    string.Equals(q.Name, $"{entity.Name}Query", StringComparison.OrdinalIgnoreCase));
                if (query != null && !query.IsSystem && closure.Queries.Add(query))
                    changed = true;

                var wizard = module.Wizards.FirstOrDefault(w =>
                    string.Equals(w.Name, $"{entity.Name}Wizard", StringComparison.OrdinalIgnoreCase));
                if (wizard != null && !wizard.IsSystem && closure.Wizards.Add(wizard))
                    changed = true;

                // Every group is searched, so same-named screens in several groups are all
                // selected.
                foreach (var group in module.ScreenGroups)
                {
                    var screen = group.Screens.FirstOrDefault(s =>
                        string.Equals(s.Name, entity.Name, StringComparison.OrdinalIgnoreCase));
                    if (screen != null && !screen.IsSystem && AddScreen(closure, group, screen))
                        changed = true;
                }
            }

            foreach (var wizard in closure.Wizards.ToArray())
            {
                if (!TryResolveWizardEntityName(wizard, out var entityName))
                    continue;

                var entity = module.DataObjects.FirstOrDefault(e =>
                    string.Equals(e.Name, entityName, StringComparison.OrdinalIgnoreCase));
                if (entity != null && !entity.IsSystem && closure.Entities.Add(entity))
                    changed = true;
            }
        }
    }

    /// <summary>
    /// Strips a trailing "Wizard" (any case), so "OrderWizard" gives "Order". A name equal to just
    /// "Wizard", a null name or one without the suffix gives false.
    /// </summary>
    private static bool TryResolveWizardEntityName(Wizard wizard, out string entityName)
    {
        entityName = wizard.Name ?? string.Empty;
        if (entityName.EndsWith("Wizard", StringComparison.OrdinalIgnoreCase)
            && entityName.Length > nameof(Wizard).Length)
        {
            entityName = entityName.Substring(0, entityName.Length - nameof(Wizard).Length);
            return true;
        }

        entityName = string.Empty;
        return false;
    }

    /// <summary>
    /// Tests in order: exact name, prefix, then keywords; a blank name never matches.
    /// </summary>
    private static bool Matches(string name, ArtifactDeletionRequest request, string displayName = null, string groupName = null)
    {
        if (string.IsNullOrWhiteSpace(name))
            return false;

        if (request.EntityNames?.Any(entityName => string.Equals(entityName, name, StringComparison.OrdinalIgnoreCase)) == true)
            return true;

        if (!string.IsNullOrWhiteSpace(request.NamePrefix)
            && name.StartsWith(request.NamePrefix, StringComparison.OrdinalIgnoreCase))
            return true;

        // The == true comparison treats null Keywords as no match.
        return request.Keywords?.Any(keyword =>
            ContainsKeyword(name, keyword)
            || ContainsKeyword(displayName, keyword)
            || ContainsKeyword(groupName, keyword)) == true;
    }

    private static bool ContainsKeyword(string value, string keyword)
    {
        // A case-insensitive substring test, so keyword "ord" matches "PurchaseOrder"; a blank
        // value or keyword never matches.
        return !string.IsNullOrWhiteSpace(value)
            && !string.IsNullOrWhiteSpace(keyword)
            && value.AsSpan().Contains(keyword.AsSpan(), StringComparison.OrdinalIgnoreCase);
    }

    private static void RemoveEntity(Module module, DataObject entity)
    {
        // Relations are gathered into an array before any is removed, so removal does not disturb
        // the enumeration.
        foreach (var relation in module.GetAllRelations()
            .Where(relation => relation.ChildEntity == entity || relation.ParentEntity == entity)
            .ToArray())
        {
            RemoveRelation(relation);
        }

        module.DataObjects.Remove(entity);
    }

    /// <summary>
    /// Removes both navigation properties from each end, then unlinks the relation from each end's
    /// Relations only where it is still listed.
    /// </summary>
    private static void RemoveRelation(Relation relation)
    {
        IDataObject parent = relation.ParentEntity;
        parent.RemoveProperty(relation.NavigationToChildProperty);
        parent.RemoveProperty(relation.NavigationToParentProperty);
        if (parent.Relations.Contains(relation))
            parent.RemoveRelation(relation);

        IDataObject child = relation.ChildEntity;
        child.RemoveProperty(relation.NavigationToChildProperty);
        child.RemoveProperty(relation.NavigationToParentProperty);
        if (child.Relations.Contains(relation))
            child.RemoveRelation(relation);
    }

    private static void RemoveEmptyScreenGroups(Module module)
    {
        // Iterates a snapshot because groups are removed from the same collection.
        foreach (var group in module.ScreenGroups.ToArray())
        {
            if (group.Screens.Count == 0)
                module.ScreenGroups.Remove(group);
        }
    }

    /// <summary>
    /// Deduplicates by screen reference because the list of pairs has no set semantics; returning
    /// false keeps an existing screen from counting as a change in the expansion loop.
    /// </summary>
    private static bool AddScreen(DeletionClosure closure, ScreenGroup group, Screen screen)
    {
        if (closure.Screens.Any(item => ReferenceEquals(item.Screen, screen)))
            return false;

        closure.Screens.Add((group, screen));
        return true;
    }

    /// <summary>
    /// Names are folded case-insensitively, so two distinct screens both named "Order" in different
    /// groups appear once.
    /// </summary>
    private static ArtifactDeletionPlan ToPlan(DeletionClosure closure)
    {
        return new ArtifactDeletionPlan
        {
            Screens = closure.Screens
                .Select(item => item.Screen.Name)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name)
                .ToArray(),
            Wizards = closure.Wizards
                .Select(wizard => wizard.Name)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name)
                .ToArray(),
            Queries = closure.Queries
                .Select(query => query.Name)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name)
                .ToArray(),
            Entities = closure.Entities
                .Select(entity => entity.Name)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name)
                .ToArray()
        };
    }

    /// <summary>
    /// Wizards, queries and entities live in hash sets, so the Add results in ExpandClosure tell
    /// whether an item was new; screens are kept as group-screen pairs.
    /// </summary>
    private sealed class DeletionClosure
    {
        public List<(ScreenGroup Group, Screen Screen)> Screens { get; } = new List<(ScreenGroup, Screen)>();
        public HashSet<Wizard> Wizards { get; } = new HashSet<Wizard>();
        public HashSet<DataQuery> Queries { get; } = new HashSet<DataQuery>();
        public HashSet<DataObject> Entities { get; } = new HashSet<DataObject>();
    }
}
