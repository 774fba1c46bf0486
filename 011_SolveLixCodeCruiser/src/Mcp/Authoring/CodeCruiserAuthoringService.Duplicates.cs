/*
 * Normalizes a module after MCP edits and refreshes the live project. It removes blank-named and
 * duplicate artifacts by case-insensitive name: wizards, queries, data objects, enums, screen
 * groups, screens, entity properties and relations. System items are preferred, and so are screens
 * with more bound fields. It also restores the baseline module name and schedules a solution
 * reload on the WPF dispatcher through the mutation gate. It formats validation failures and
 * creates new entities with an integer Id key and a required Name property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Text.Json.Nodes;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.DatatypeSystem;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.Common.Collections;
using DataObject = SolveLix.CodeCruiser.Data.DataObjects.DataObject;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// Reuses the review service's baseline module name, but leaves the current name alone when the
    /// baseline is blank or still contains the "__AppName__" placeholder.
    /// </summary>
    private void RestoreBaselineModuleName(Module module)
    {
        var baseline = _mutationReviewService.TryGetBaselineModuleName();
        // The ordinal IndexOf matches the placeholder in exact case anywhere in the string, while
        // the case-insensitive Equals also rejects a baseline that is the placeholder in another
        // casing.
        if (string.IsNullOrWhiteSpace(baseline) ||
            baseline.IndexOf("__AppName__", StringComparison.Ordinal) >= 0 ||
            string.Equals(baseline, "__AppName__", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        module.Name = baseline;
    }

    /// <summary>
    /// Wizards and data queries keep the first item per name; data objects and enums choose between
    /// clashing items through PreferSystemKeeper; screen groups have their own merge sequence.
    /// </summary>
    private static void RemoveDuplicateNamedModuleArtifacts(Module module)
    {
        RemoveDuplicateByName(module.Wizards);
        RemoveDuplicateByName(module.DataQueries);
        RemoveDuplicateDataObjects(module.DataObjects);
        RemoveDuplicateEnums(module.Enums);
        RemoveDuplicateScreenGroups(module);
    }

    /// <summary>
    /// For each data object, keeps the first property per case-insensitive name and drops later
    /// ones and blank-named ones, so "Name" followed by "name" leaves only the first.
    /// </summary>
    private static void RemoveDuplicateEntityProperties(Module module)
    {
        foreach (var entity in module.DataObjects)
        {
            var propertyNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Iterating a ToArray snapshot lets the loop remove from the live list without
            // breaking enumeration; the same pattern is used throughout this file.
            foreach (var property in entity.Properties.ToArray())
            {
                if (string.IsNullOrWhiteSpace(property.Name) || !propertyNames.Add(property.Name))
                {
                    entity.Properties.Remove(property);
                }
            }
        }
    }

    /// <summary>
    /// Makes two passes per data object: first it drops repeated relations, then inside each
    /// remaining relation it drops field pairs whose parent field name is blank or repeated.
    /// </summary>
    private static void RemoveDuplicateChildRelations(Module module)
    {
        foreach (var child in module.DataObjects)
        {
            var relationKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var relation in child.Relations.ToArray())
            {
                var parentName = relation.ParentEntity?.Name;
                var childFieldName = relation.Fields.FirstOrDefault()?.ChildField?.Name;
                // A relation with no parent name or no first child field gets no key and is kept
                // as is rather than removed.
                if (string.IsNullOrWhiteSpace(parentName) || string.IsNullOrWhiteSpace(childFieldName))
                {
                    continue;
                }

                // Parent "Customer", child "Order" and child field "CustomerId" give
                // "Customer->Order:CustomerId". Only the first field enters the key, so relations
                // that differ only in later fields still count as duplicates.
                var key = $"{parentName}->{child.Name}:{childFieldName}";
                if (!relationKeys.Add(key))
                {
                    child.Relations.Remove(relation);
                }
            }

            // Enumerating Relations directly is fine here because this loop only edits each
            // relation's Fields list.
            foreach (var relation in child.Relations)
            {
                var fieldKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var relationField in relation.Fields.ToArray())
                {
                    var parentFieldName = relationField.ParentField?.Name;
                    if (string.IsNullOrWhiteSpace(parentFieldName) || !fieldKeys.Add(parentFieldName))
                    {
                        relation.Fields.Remove(relationField);
                    }
                }
            }
        }
    }

    private static void RemoveDuplicateDataObjects(AdvList<DataObject> items) =>
        RemoveDuplicateByNamePreferSystem(items);

    private static void RemoveDuplicateEnums(AdvList<EnumType> items) =>
        RemoveDuplicateByNamePreferSystem(items);

    /// <summary>
    /// Blank names are removed, and the first item for each name becomes its keeper. On a clash,
    /// PreferSystemKeeper chooses the winner and the loser is removed, so an earlier keeper can be
    /// dropped in favor of a later item.
    /// </summary>
    private static void RemoveDuplicateByNamePreferSystem<T>(AdvList<T> items)
        where T : class, INamedObject, ITreeItemModel
    {
        var keepers = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items.ToArray())
        {
            if (string.IsNullOrWhiteSpace(item.Name))
            {
                items.Remove(item);
                continue;
            }

            if (!keepers.TryGetValue(item.Name, out var keeper))
            {
                keepers[item.Name] = item;
                continue;
            }

            var preferred = PreferSystemKeeper(keeper, item);
            // If the preferred item is the existing keeper, the newcomer is removed; otherwise the
            // old keeper is removed and the newcomer takes its place in the dictionary.
            var duplicate = ReferenceEquals(preferred, keeper) ? item : keeper;
            keepers[item.Name] = preferred;
            items.Remove(duplicate);
        }
    }

    /// <summary>
    /// Runs the ScreenGroupDeduplicator merges first, then folds groups that still share a
    /// case-insensitive name into the first of them. After that it dedupes screens within and
    /// across groups. Empty groups are removed last, because the earlier steps move and delete
    /// screens.
    /// </summary>
    private static void RemoveDuplicateScreenGroups(Module module)
    {
        ScreenGroupDeduplicator.MergeByNormalizedName(module);
        ScreenGroupDeduplicator.MergeUserManagementGroups(module);
        // ToList materializes the groups before the loop, since the loop removes groups from
        // module.ScreenGroups.
        var groupDuplicates = module.ScreenGroups
            .GroupBy(g => g.Name, StringComparer.OrdinalIgnoreCase)
            .Where(g => g.Count() > 1)
            .ToList();
        foreach (var group in groupDuplicates)
        {
            var keeper = group.First();
            foreach (var duplicate in group.Skip(1))
            {
                foreach (var screen in duplicate.Screens.ToArray())
                {
                    var existing = keeper.Screens.FirstOrDefault(s =>
                        string.Equals(s.Name, screen.Name, StringComparison.OrdinalIgnoreCase));
                    if (existing is not null)
                    {
                        // For same-named screens, the one with strictly more grid and details
                        // properties wins, and a tie keeps the keeper's screen. A replacement
                        // screen is appended at the end of the keeper's list.
                        if (CountScreenBoundFields(screen) > CountScreenBoundFields(existing))
                        {
                            keeper.Screens.Remove(existing);
                            keeper.Screens.Add(screen);
                        }

                        continue;
                    }

                    keeper.Screens.Add(screen);
                }

                // The duplicate group is removed after its screens are handled; any of its screens
                // that lost a comparison go with it.
                module.ScreenGroups.Remove(duplicate);
            }
        }

        // The cross-group merge can leave same-named screens inside one group, so each group is
        // deduped before the module-wide pass.
        foreach (var group in module.ScreenGroups)
        {
            RemoveDuplicateScreensInGroup(group);
        }

        RemoveDuplicateScreensAcrossGroups(module);
        RemoveEmptyScreenGroups(module);
    }

    private static void RemoveEmptyScreenGroups(Module module)
    {
        foreach (var group in module.ScreenGroups.ToArray())
        {
            if (group.Screens.Count == 0)
            {
                module.ScreenGroups.Remove(group);
            }
        }
    }

    /// <summary>
    /// Keeps one screen per name across the whole module, visiting groups in order. A later screen
    /// replaces the recorded one only if it has strictly more bound fields; otherwise the later
    /// screen is removed from its group.
    /// </summary>
    private static void RemoveDuplicateScreensAcrossGroups(Module module)
    {
        var byName = new Dictionary<string, (ScreenGroup Group, Screen Screen)>(StringComparer.OrdinalIgnoreCase);
        foreach (var group in module.ScreenGroups)
        {
            foreach (var screen in group.Screens.ToArray())
            {
                if (string.IsNullOrWhiteSpace(screen.Name))
                {
                    continue;
                }

                if (!byName.TryGetValue(screen.Name, out var existing))
                {
                    byName[screen.Name] = (group, screen);
                    continue;
                }

                if (CountScreenBoundFields(screen) > CountScreenBoundFields(existing.Screen))
                {
                    existing.Group.Screens.Remove(existing.Screen);
                    byName[screen.Name] = (group, screen);
                    continue;
                }

                group.Screens.Remove(screen);
            }
        }
    }

    /// <summary>
    /// First occurrence wins within the group, and blank-named screens are removed.
    /// </summary>
    private static void RemoveDuplicateScreensInGroup(ScreenGroup group)
    {
        var keepers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var screen in group.Screens.ToArray())
        {
            if (string.IsNullOrWhiteSpace(screen.Name) || !keepers.Add(screen.Name))
            {
                group.Screens.Remove(screen);
            }
        }
    }

    /// <summary>
    /// Sums property counts of grid and details blocks over the screen's block regions, with other
    /// block types counting zero. A 3-property grid plus a 5-property details block gives 8.
    /// </summary>
    private static int CountScreenBoundFields(Screen screen) =>
        screen.GetBlockRegions().Sum(r => r.ScreenBlock switch
        {
            GridScreenBlock grid => grid.Properties.Count,
            DetailsScreenBlock details => details.Properties.Count,
            _ => 0
        });

    /// <summary>
    /// Simple first-wins dedupe that also drops items with blank names.
    /// </summary>
    private static void RemoveDuplicateByName<T>(AdvList<T> items)
        where T : class, INamedObject
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items.ToArray())
        {
            if (string.IsNullOrWhiteSpace(item.Name) || !names.Add(item.Name))
            {
                items.Remove(item);
            }
        }
    }

    /// <summary>
    /// Returns without scheduling anything when there is no current Application dispatcher. Queuing
    /// at ApplicationIdle lets pending UI work finish before the reload.
    /// </summary>
    private void ScheduleReloadLiveProjectUi(string? projectPath, Module? stagedModule = null)
    {
        if (Application.Current?.Dispatcher is not { } uiDispatcher)
        {
            return;
        }

        uiDispatcher.BeginInvoke(
            DispatcherPriority.ApplicationIdle,
            new Action(() =>
            {
                try
                {
                    // The reload runs through the mutation gate under the
                    // "mcp-reload-after-commit" operation name, and any exception it throws is
                    // caught inside the dispatcher callback.
                    _mutationGate.RunMutationSync("mcp-reload-after-commit", () => ReloadLiveProjectUi(projectPath, stagedModule));
                }
                catch
                {
                }
            }));
    }

    /// <summary>
    /// Falls back to the open solution's path when none is given. It reopens through the view-model
    /// service if that path is an existing directory. Otherwise it reloads and returns the loaded
    /// solution when the path matches or is absent, then tries ReloadFromDisk, and finally fails.
    /// </summary>
    private Solution ReloadLiveProjectUi(string? projectPath, Module? stagedModule = null)
    {
        var solutionPath = projectPath;
        if (string.IsNullOrWhiteSpace(solutionPath) &&
            _solutionService.Value is Solution currentSolution)
        {
            solutionPath = currentSolution.SolutionPath;
        }

        // ReOpen is used only when the service is a view-model service and the path names an
        // existing directory.
        if (_solutionService is IViewModelSolutionService viewModelService &&
            !string.IsNullOrWhiteSpace(solutionPath) &&
            Directory.Exists(solutionPath))
        {
            viewModelService.ReOpen(solutionPath);
            return _solutionService.Value;
        }

        if (_solutionService is IViewModelSolutionService vmService && _solutionService.HasSolution)
        {
            vmService.Reload();
        }

        // With projectPath null and a solution loaded, the loaded solution is returned; with a
        // different path, the code falls through to the disk reload.
        if (_solutionService.HasSolution &&
            _solutionService.Value is Solution existingSolution &&
            (string.IsNullOrWhiteSpace(projectPath) ||
             string.Equals(existingSolution.SolutionPath, projectPath, StringComparison.OrdinalIgnoreCase)))
        {
            return existingSolution;
        }

        if (!string.IsNullOrWhiteSpace(projectPath))
        {
            return ReloadFromDisk(projectPath);
        }

        // Reaching here with no loaded solution and no path throws InvalidOperationException.
        return _solutionService.Value is Solution current
            ? current
            : throw new InvalidOperationException("No solution to reload.");
    }

    /// <summary>
    /// The check applies only when there is exactly one entity and the module name equals its name
    /// case-insensitively. The thrown message says this would rename the module in the Desktop
    /// title.
    /// </summary>
    private static void WarnIfModuleNameLooksLikeEntity(string moduleName, IReadOnlyList<EntityDefinition> entities)
    {
        if (entities.Count == 1 && string.Equals(moduleName, entities[0].Name, StringComparison.OrdinalIgnoreCase))
        {
            throw new McpToolException(
                "InvalidModuleName",
                $"moduleName '{moduleName}' совпадает с именем сущности и переименует модуль в заголовке Desktop. Не передавайте moduleName или укажите имя решения (например Solution6).");
        }
    }

    /// <summary>
    /// With no errors, returns only the generic sentence. Otherwise it lists up to the first 10
    /// errors, prefixing each with its property when one is set. With 13 errors, that gives 10
    /// lines plus a trailer counting the 3 not shown.
    /// </summary>
    private static string FormatValidationFailureMessage(ValidationReport report)
    {
        if (report.Errors.Count == 0)
        {
            return "Проект не прошёл проверку перед сохранением.";
        }

        var firstErrors = report.Errors.Take(10).Select(e =>
            string.IsNullOrWhiteSpace(e.Property) ? e.Message : $"{e.Property}: {e.Message}");
        var details = string.Join(Environment.NewLine, firstErrors);
        if (report.Errors.Count > 10)
        {
            details += $"{Environment.NewLine}... и ещё {report.Errors.Count - 10} ошибок.";
        }

        return $"Проект не прошёл проверку перед сохранением. Исправьте ошибки валидации или отмените изменения MCP.{Environment.NewLine}{Environment.NewLine}{details}";
    }

    /// <summary>
    /// Discarding delegates entirely to the review service's pending-change store.
    /// </summary>
    void IMcpPendingMutationFinalizer.DiscardPendingChanges(Solution solution) =>
        _mutationReviewService.DiscardPendingChanges();

    /// <summary>
    /// Routes the interface call to this class's own CommitPendingChanges overload.
    /// </summary>
    object? IMcpPendingMutationFinalizer.CommitPendingChanges(Solution solution, string operation, Func<object?> payloadFactory) =>
        CommitPendingChanges(solution, operation, payloadFactory);

    private static void RestoreBackup(string? backupPath, string? projectPath) =>
        McpProjectBackup.Restore(backupPath, projectPath);

    /// <summary>
    /// Validates the name as an ASCII identifier and normalizes the optional group name. It then
    /// either returns an existing entity or builds a new one with an Id key and a Name property,
    /// assigns a domain group and adds it to the module.
    /// </summary>
    public DataObject CreateEntity(Module module, string name, string displayName, string? groupName)
    {
        McpArtifactNamingRules.RequireAsciiIdentifier(name, "entity.name");
        groupName = NormalizeOptionalTechnicalIdentifier(groupName, "EntityGroup", "entity.group");
        // A protected name returns the existing entity if one is present, and throws
        // SystemEntityProtected if none exists.
        if (ShouldSkipProtectedEntity(module, name))
        {
            return module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, name, StringComparison.OrdinalIgnoreCase))
                   ?? throw new McpToolException("SystemEntityProtected", $"Entity '{name}' is a protected system type and cannot be recreated via MCP.", new
                   {
                       Entity = name
                   });
        }

        // A "System" group is treated as if no group was given, leaving the choice to the group
        // resolver.
        if (string.Equals(groupName, "System", StringComparison.OrdinalIgnoreCase))
        {
            groupName = null;
        }

        // The lookup is case-insensitive, and an existing entity is returned unchanged, so
        // displayName and groupName are ignored for it.
        var existing = module.DataObjects.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
        {
            return existing;
        }

        // Data object settings come from the database implementation for the module's default
        // connection platform.
        var database = _databasePlatformSwitcher.Get(module.DefaultConnection.Settings.Platform);
        var entity = new DataObject(database.CreateDataObjectSettings())
        {
            Name = name,
            DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(displayName, name)
        };
        // Id is an integer, required primary key; it is added to Properties and then set as the
        // entity's key through IDataObject.ChangeKey.
        var entityPropertyIndex = (PlainDataObjectProperty)entity.CreatePlainProperty("Id");
        entityPropertyIndex.SpecialDataType = DataTypeGuids.Int;
        entityPropertyIndex.RequiredValidationRule.IsEnabled = true;
        entityPropertyIndex.DomainType = DomainFieldType.PrimaryKey;
        entity.Properties.Add(entityPropertyIndex);
        ((Data.Contracts.DataObjects.IDataObject)entity).ChangeKey(new Data.Contracts.DataObjects.IPlainDataObjectProperty[] { entityPropertyIndex });

        var nameProp = (PlainDataObjectProperty)entity.CreatePlainProperty("Name");
        nameProp.SpecialDataType = DataTypeGuids.String;
        nameProp.DisplayName = "Name";
        nameProp.DomainType = DomainFieldType.Text;
        nameProp.RequiredValidationRule.IsEnabled = true;
        entity.Properties.Add(nameProp);
        // Only the Name property is passed to McpDatabaseFieldMapper here.
        McpDatabaseFieldMapper.Apply(module, nameProp);

        var resolvedGroup = IncrementalScreenGroupResolver.ResolveEntityGroup(module, name, groupName, displayName: displayName);
        entity.DomainGroup = EnsureEntityGroup(module, resolvedGroup);
        // A non-system entity whose domain type is still Unknown is marked as a regular Entity.
        if (!entity.IsSystem && entity.DomainType == DomainEntityType.Unknown)
        {
            entity.DomainType = DomainEntityType.Entity;
        }

        module.DataObjects.Add(entity);
        return entity;
    }
}
