/*
 * Repairs a project module in place and fills in the standard per-entity artifacts: a query named
 * "<Entity>Query", a wizard named "<Entity>Wizard", and a grid/details screen.
 * RepairProjectArtifacts runs a fixed chain of repair passes over the shared module object and can
 * call EnsureIncompleteStandardArtifacts partway through. EnsureMissingStandardArtifacts creates
 * artifacts for an optional set of entity names, counts what was new, and then runs the full
 * repair. RepairMcpArtifactConsistency keeps the query field path repairs it computes and hands
 * them to the screen block repair at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts;
using ContractsUiTypes = SolveLix.CodeCruiser.Data.Contracts.Common;
using DataUiTypes = SolveLix.CodeCruiser.Data.Common;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// Duplicate property and relation removal runs twice: before artifacts are ensured, so name
    /// lookups see single entries, and again as the last steps, so the module ends free of
    /// duplicates whatever the passes in between did. Validate runs directly after Repair for
    /// system entity columns, so it checks the repaired state.
    /// </summary>
    public void RepairProjectArtifacts(SolveLix.CodeCruiser.Data.Module module, bool ensureStandardArtifacts = true)
    {
        ModuleTreeFolderRepair.RepairSectionMirrorFolders(module);
        RepairSystemRefreshTokenClientId(module);
        HiddenSystemEntityNavigationRepair.RemoveNavigationToHiddenSystemEntities(module);
        RepairMcpArtifactConsistency(module);
        RemoveDuplicateEntityProperties(module);
        RemoveDuplicateChildRelations(module);
        // With ensureStandardArtifacts false, no query, wizard or screen is created; only the
        // repair passes run.
        if (ensureStandardArtifacts)
        {
            EnsureIncompleteStandardArtifacts(module);
        }

        _domainGenerationService.RepairEmptyUserManagementWizards(module);
        ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module);
        ScreenCrudActionAuthoring.RepairModuleScreens(module);
        McpEntityRelationAuthoring.RepairFieldsNamedAsOwningEntity(module);
        McpEntityRelationAuthoring.RepairModuleForeignKeyColumnNames(module);
        SystemEntityDatabaseColumnRepair.Repair(module);
        SystemEntityDatabaseColumnRepair.Validate(module);
        RepairAllQueryFields(module);
        StatusModelingAuthoring.EnsureModuleStatusStack(module);
        RemoveDuplicateNamedModuleArtifacts(module);
        RemoveDuplicateEntityProperties(module);
        RemoveDuplicateChildRelations(module);
    }

    /// <summary>
    /// Not counted and not followed by a repair run, which keeps it usable from inside
    /// RepairProjectArtifacts without recursion. For example, entity "Order" looks for "OrderQuery"
    /// and "OrderWizard", and an existing "orderquery" counts as a match because matching ignores
    /// case.
    /// </summary>
    public void EnsureIncompleteStandardArtifacts(SolveLix.CodeCruiser.Data.Module module)
    {
        var dataEntities = module.DataObjects
            .Where(entity => !entity.IsSystem);

        foreach (var entity in dataEntities)
        {
            var queryName = entity.Name + "Query";
            var wizardName = entity.Name + "Wizard";
            // An existing query is reused as is; only when none matches is the result of
            // CreateQuery passed on to the screen step.
            var query = module.DataQueries.FirstOrDefault(item => string.Equals(item.Name, queryName, StringComparison.OrdinalIgnoreCase))
                ?? CreateQuery(module, queryName, entity.Name);
            // All-not-equal means no wizard with this name exists, so a wizard is created only
            // when the name is absent.
            if (module.Wizards.All(wizard => !string.Equals(wizard.Name, wizardName, StringComparison.OrdinalIgnoreCase)))
            {
                CreateWizard(module, wizardName, entity.Name);
            }

            EnsureStandardScreenForEntity(module, entity, query, wizardName);
        }
    }

    /// <summary>
    /// Ensures CRUD query, wizard, and standard screen exist for each qualifying entity.
    /// When <paramref name="entityNames"/> is null or empty, applies to all qualifying entities.
    /// </summary>
    public int EnsureMissingStandardArtifacts(SolveLix.CodeCruiser.Data.Module module, IReadOnlyList<string>? entityNames = null)
    {
        var created = 0;
        // A null or empty list leaves nameFilter null, which lets every non-system entity through;
        // names in the list match entity names without regard to case.
        var nameFilter = entityNames is { Count: > 0 }
            ? new HashSet<string>(entityNames, StringComparer.OrdinalIgnoreCase)
            : null;

        var dataEntities = module.DataObjects
            .Where(entity => !entity.IsSystem &&
                (nameFilter is null || nameFilter.Contains(entity.Name)));

        foreach (var entity in dataEntities)
        {
            var queryName = entity.Name + "Query";
            var wizardName = entity.Name + "Wizard";
            // Existence is captured before the unconditional Create calls below, so only names
            // that were absent beforehand raise the count. Example: the query exists, the wizard
            // is missing and a screen gets built, so created becomes 2.
            var queryExists = module.DataQueries.Any(query => string.Equals(query.Name, queryName, StringComparison.OrdinalIgnoreCase));
            var wizardExists = module.Wizards.Any(wizard => string.Equals(wizard.Name, wizardName, StringComparison.OrdinalIgnoreCase));

            CreateQuery(module, queryName, entity.Name);
            if (!queryExists)
            {
                created++;
            }

            CreateWizard(module, wizardName, entity.Name);
            if (!wizardExists)
            {
                created++;
            }

            // First assumes CreateQuery left a query with this name in the module; if none is
            // found it throws InvalidOperationException.
            var query = module.DataQueries.First(item => string.Equals(item.Name, queryName, StringComparison.OrdinalIgnoreCase));
            if (EnsureStandardScreenForEntity(module, entity, query, wizardName))
            {
                created++;
            }
        }

        // The full repair runs with ensureStandardArtifacts at its default of true, so artifacts
        // are also ensured for entities outside the name filter. Anything that pass creates is not
        // included in the returned count.
        RepairProjectArtifacts(module);
        return created;
    }

    /// <summary>
    /// Returns true only when a screen is created or an effectively empty one is rebuilt; the
    /// parent-tab step for sub-entities never changes the result.
    /// </summary>
    private bool EnsureStandardScreenForEntity(
        SolveLix.CodeCruiser.Data.Module module,
        SolveLix.CodeCruiser.Data.DataObjects.DataObject entity,
        SolveLix.CodeCruiser.Data.DataQueries.DataQuery query,
        string wizardName)
    {
        if (entity.IsSystem)
        {
            return false;
        }

        var screen = McpTreeFolderRepair.FindScreenForEntity(module, entity.Name);
        var createdOrRepaired = false;
        if (screen is null)
        {
            var screenGroup = IncrementalScreenGroupResolver.ResolveScreenGroupForEntity(module, entity);
            CreateGridDetailsScreen(module, entity.Name, query.Name, wizardName, screenGroup);
            createdOrRepaired = true;
        }
        else if (IsEffectivelyEmptyScreen(screen))
        {
            // Query fields are ensured first so the rebuild below reads the query's filled-in
            // field list.
            EnsureQueryFieldsForScreen(module, query);
            RebuildScreenContentFromQuery(module, screen, query);
            createdOrRepaired = true;
        }

        // Runs whether the screen was new, rebuilt or already complete, so a sub-entity's tab on
        // its parent screen is checked on every call.
        if (entity.DomainType == DomainEntityType.SubEntity)
        {
            EnsureParentTabsForChildEntity(module, entity);
        }

        return createdOrRepaired;
    }

    private void EnsureParentTabsForChildEntity(
        SolveLix.CodeCruiser.Data.Module module,
        SolveLix.CodeCruiser.Data.DataObjects.DataObject childEntity)
    {
        // The parent is taken from the first relation whose ParentEntity is a DataObject; any
        // later relations are ignored.
        var parentEntity = childEntity.Relations
            .Select(relation => relation.ParentEntity)
            .OfType<SolveLix.CodeCruiser.Data.DataObjects.DataObject>()
            .FirstOrDefault();
        if (parentEntity is null)
        {
            return;
        }

        var parentScreen = McpTreeFolderRepair.FindScreenForEntity(module, parentEntity.Name);
        if (parentScreen is null)
        {
            return;
        }

        EnsureMissingChildTabsOnParentScreen(
            module,
            parentScreen,
            [childEntity.Name]);
    }

    /// <summary>
    /// Names that are blank or whitespace are dropped. If every name is blank, the resulting empty
    /// array reaches EnsureMissingStandardArtifacts as no filter, and all non-system entities are
    /// processed.
    /// </summary>
    private void EnsureStandardScreensForEntities(
        SolveLix.CodeCruiser.Data.Module module,
        IReadOnlyList<EntityDefinition> entities)
    {
        _domainGenerationService.CreateScreens(module);
        if (entities.Count == 0)
        {
            return;
        }

        EnsureMissingStandardArtifacts(
            module,
            entities.Select(entity => entity.Name).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
    }

    private void RepairMcpArtifactConsistency(SolveLix.CodeCruiser.Data.Module module)
    {
        McpTreeFolderRepair.RepairModuleTreeFolders(module);
        foreach (var group in module.ScreenGroups)
        {
            // The group is renamed to its normalized name, and the display name check below
            // compares against that new name.
            var normalizedName = ImportedArtifactNaming.NormalizeGeneratedName(group.Name, "ScreenGroup");
            if (!string.Equals(group.Name, normalizedName, StringComparison.OrdinalIgnoreCase))
            {
                group.Name = normalizedName;
            }

            // The display name is only refilled when it is blank or equals the name; a distinct
            // user-set display name is kept.
            if (string.IsNullOrWhiteSpace(group.DisplayName) || string.Equals(group.DisplayName, group.Name, StringComparison.OrdinalIgnoreCase))
            {
                group.DisplayName = McpArtifactNamingRules.NormalizeUserDisplayName(group.DisplayName, group.Name);
            }
        }

        foreach (var query in module.DataQueries)
        {
            if (ShouldSkipQueryFieldMutation(query))
            {
                continue;
            }

            EnsureQueryPrimaryKeyField(query, null);
        }

        foreach (var parent in module.DataObjects)
        {
            // A child navigation without a relation is linked to the first relation whose parent
            // is this exact object (reference equality) and whose child navigation name matches,
            // or whose child entity name plus "List" matches. For example, "OrderLineList" on
            // Order links to a relation whose ChildEntity is "OrderLine".
            foreach (var nav in parent.GetNavigationProperties().OfType<NavigationToChildDataObjectProperty>())
            {
                if (nav.Relation is not null)
                {
                    continue;
                }

                var linkedRelation = module.DataObjects
                    .SelectMany(entity => entity.Relations)
                    .FirstOrDefault(r => ReferenceEquals(r.ParentEntity, parent)
                        && (string.Equals(r.NavigationToChildProperty?.Name, nav.Name, StringComparison.OrdinalIgnoreCase)
                            || string.Equals(r.ChildEntity?.Name + "List", nav.Name, StringComparison.OrdinalIgnoreCase)));
                if (linkedRelation is not null)
                {
                    linkedRelation.NavigationToChildProperty = nav;
                }
            }
        }

        foreach (var query in module.DataQueries)
        {
            if (ShouldSkipQueryFieldMutation(query))
            {
                continue;
            }

            RepairNavigationDisplayQueryPaths(query);
        }

        // The repairs returned here are passed to RepairModuleScreenBlocks at the end of this
        // method.
        var queryFieldPathRepairs = QueryFieldPathAuthoring.RepairModuleQueryFieldPaths(module);

        McpDatabaseFieldMapper.RepairEntityFieldSqlTypes(module, null);
        EntityReferenceFieldAuthoring.RepairModuleEntityReferenceFields(module);
        McpEntityRelationAuthoring.RepairModuleRelationNavigationProperties(module);
        RepairOrphanForeignKeyFields(module);
        foreach (var entity in module.DataObjects)
        {
            // Only non-system entities with no domain type (Unknown) are set to Entity. Entities
            // flagged IsSystem keep their domain type.
            if (!entity.IsSystem && entity.DomainType == DomainEntityType.Unknown)
            {
                entity.DomainType = DomainEntityType.Entity;
            }
        }

        // Pages are populated for every wizard, including wizards created earlier in this repair
        // run.
        foreach (var wizard in module.Wizards)
        {
            _domainGenerationService.PopulateWizardPages(module, wizard);
        }

        // Query fields are synced from entities before empty screen layouts are rebuilt from those
        // queries, then blocks and CRUD actions are repaired on the resulting screens.
        SyncAllQueryFieldsFromEntities(module);
        RepairEmptyScreenLayoutsFromQueries(module, null);
        ScreenBlockDataSourceAuthoring.RepairModuleScreenBlocks(module, queryFieldPathRepairs);
        ScreenCrudActionAuthoring.RepairModuleScreens(module);
    }

    /// <summary>FK_X columns must be navigation relations, not plain string fields.</summary>
    private void RepairOrphanForeignKeyFields(SolveLix.CodeCruiser.Data.Module module)
    {
        // Entities skipped here are also never used as the referenced side below, so system
        // entities and "Sys" names neither gain nor receive inferred relations.
        foreach (var entity in module.DataObjects)
        {
            if (ShouldSkipRelationInferenceForEntity(entity))
            {
                continue;
            }

            // The field list is copied first so the loop stays valid if EnsureEntityRelationField
            // changes the entity's property collection.
            foreach (var field in entity.GetPlainProperties().ToArray())
            {
                if (!McpEntityRelationAuthoring.IsForeignKeyFieldName(field.Name)
                    || McpEntityRelationAuthoring.HasRelationForForeignKey(entity, field.Name))
                {
                    continue;
                }

                var referencedEntityName = McpEntityRelationAuthoring.InferReferencedEntityName(field.Name);
                var referencedEntity = McpEntityRelationAuthoring.FindEntity(module, referencedEntityName);
                if (referencedEntity is null || ShouldSkipRelationInferenceForEntity(referencedEntity))
                {
                    continue;
                }

                try
                {
                    // The required flag is carried over from the field's validation rule and
                    // becomes false when the field has no rule.
                    EnsureEntityRelationField(
                        module,
                        entity,
                        referencedEntityName,
                        field.Name,
                        field.RequiredValidationRule?.IsEnabled ?? false,
                        null);
                }
                catch (McpToolException)
                {
                }
            }
        }
    }

    /// <summary>
    /// The prefix check ignores case, so a non-system entity named "SystemSetting" or "sysLog" is
    /// skipped as well.
    /// </summary>
    private static bool ShouldSkipRelationInferenceForEntity(SolveLix.CodeCruiser.Data.DataObjects.DataObject entity)
        => entity.IsSystem
            || entity.Name.StartsWith("Sys", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// ClientId on SysRefreshToken is forced to be a plain required string value instead of a
    /// navigation: relations to Client, the "Client" navigation and Client's reverse
    /// "SysRefreshTokenList" navigation are all removed. The collections are copied before removal.
    /// If SysRefreshToken is missing nothing happens, and if ClientId is missing only the removals
    /// are done.
    /// </summary>
    private static void RepairSystemRefreshTokenClientId(SolveLix.CodeCruiser.Data.Module module)
    {
        var syncEntity = module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, "SysRefreshToken", StringComparison.OrdinalIgnoreCase));
        if (syncEntity is null)
        {
            return;
        }

        foreach (var relation in syncEntity.Relations.Where(relation => string.Equals(relation.ParentEntity?.Name, "Client", StringComparison.OrdinalIgnoreCase)).ToArray())
        {
            syncEntity.Relations.Remove(relation);
        }

        foreach (var navigation in syncEntity.GetNavigationProperties().Where(property => string.Equals(property.Name, "Client", StringComparison.OrdinalIgnoreCase)).ToArray())
        {
            syncEntity.Properties.Remove(navigation);
        }

        var clientEntity = module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, "Client", StringComparison.OrdinalIgnoreCase));
        if (clientEntity is not null)
        {
            foreach (var navigation in clientEntity.GetNavigationProperties().Where(property => string.Equals(property.Name, "SysRefreshTokenList", StringComparison.OrdinalIgnoreCase)).ToArray())
            {
                clientEntity.Properties.Remove(navigation);
            }
        }

        var foreignKey = syncEntity.GetPlainProperties().FirstOrDefault(field => string.Equals(field.Name, "ClientId", StringComparison.OrdinalIgnoreCase));
        if (foreignKey is null)
        {
            return;
        }

        foreignKey.SpecialDataType = DataTypeGuids.String;
        foreignKey.RequiredValidationRule.IsEnabled = true;
        // The database mapping is applied again so the column follows the string type and required
        // flag set above.
        McpDatabaseFieldMapper.Apply(module, foreignKey);
    }

    /// <summary>
    /// Only path fields that do not resolve against the primary entity are reworked. A name with
    /// exactly one inner underscore is split. For example, "Customer_Name" becomes navigation
    /// "Customer" and field "Name", and if that navigation exists, a display field with the same
    /// name is added. The old field is removed only when the add succeeds.
    /// </summary>
    private void RepairNavigationDisplayQueryPaths(SolveLix.CodeCruiser.Data.DataQueries.DataQuery query)
    {
        if (query.PrimaryEntity is not SolveLix.CodeCruiser.Data.DataObjects.DataObject primaryEntity)
        {
            return;
        }

        // The path fields are copied first because matching fields are removed from
        // query.Properties inside the loop.
        var invalidPathFields = query.Properties
            .OfType<SolveLix.CodeCruiser.Data.DataQueries.PathDataQueryProperty>()
            .ToArray();

        foreach (var pathField in invalidPathFields)
        {
            if (IsResolvableQueryPathProperty(query, pathField))
            {
                continue;
            }

            var underscoreIndex = pathField.Name.IndexOf('_');
            // Skips names with no underscore or one at either end ("_Name", "Customer_"), and
            // names with more than one ("A_B_C").
            if (underscoreIndex <= 0 || underscoreIndex >= pathField.Name.Length - 1
                || pathField.Name.IndexOf('_', underscoreIndex + 1) >= 0)
            {
                continue;
            }

            var navigationName = pathField.Name[..underscoreIndex];
            var fieldName = pathField.Name[(underscoreIndex + 1)..];
            if (primaryEntity.GetNavigationProperties().FirstOrDefault(property =>
                    string.Equals(property.Name, navigationName, StringComparison.OrdinalIgnoreCase)) is null)
            {
                continue;
            }

            if (TryAddQueryNavigationDisplayField(query, navigationName, fieldName, pathField.Name))
            {
                query.Properties.Remove(pathField);
            }
        }
    }

    /// <summary>
    /// A property counts as resolvable only if it has both a path and a data object property, a
    /// non-blank full path, and a path that parses against the primary entity with '.' as separator
    /// to a non-null property. Any exception thrown by the parse also yields false.
    /// </summary>
    private static bool IsResolvableQueryPathProperty(
        SolveLix.CodeCruiser.Data.DataQueries.DataQuery query,
        SolveLix.CodeCruiser.Data.DataQueries.PathDataQueryProperty property)
    {
        if (property.Path is null || property.DataObjectProperty is null)
        {
            return false;
        }

        var fullPath = property.FullPath;
        if (string.IsNullOrWhiteSpace(fullPath))
        {
            return false;
        }

        try
        {
            var path = SolveLix.CodeCruiser.Data.DataObjects.DataObjectPropertyPath.TryParse(
                fullPath,
                query.PrimaryEntity,
                '.');
            return path?.Property is not null;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Only McpToolException is turned into false, so callers can skip a field that cannot be
    /// added; any other exception still propagates.
    /// </summary>
    private bool TryAddQueryNavigationDisplayField(
        SolveLix.CodeCruiser.Data.DataQueries.DataQuery query,
        string navigationPropertyName,
        string displayFieldName,
        string? queryFieldName = null)
    {
        try
        {
            AddQueryNavigationDisplayField(query, navigationPropertyName, displayFieldName, queryFieldName);
            return true;
        }
        catch (McpToolException)
        {
            return false;
        }
    }
}
