/*
 * Implements the mutation side of the authoring service. It cleans up and refills query fields
 * after entity changes, adds one-to-many relations together with their foreign-key fields, and
 * guards saves against large artifact loss by comparing with a backup. CommitMutation is the main
 * entry point. It resolves the target solution, which is the staging copy when mutation review is
 * enabled, and runs the caller's apply delegate. With review enabled it records the change in the
 * review session. Otherwise it validates, checks against the backup, saves and reloads.
 * CommitPendingChanges later writes a staged session to disk.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed partial class CodeCruiserAuthoringService : IMcpPendingMutationFinalizer
{
    /// <summary>
    /// Adds entity fields to each query that ShouldSkipQueryFieldMutation does not exclude;
    /// skipExisting: true keeps the fields a query already has.
    /// </summary>
    private void SyncAllQueryFieldsFromEntities(Module module)
    {
        // ToList makes the loop run over a copy, so changes to module.DataQueries during the loop
        // do not affect the iteration.
        foreach (var query in module.DataQueries.ToList())
        {
            if (ShouldSkipQueryFieldMutation(query))
            {
                continue;
            }

            PopulateQueryFieldsFromEntity(query, skipExisting: true);
        }
    }

    /// <summary>
    /// Each query gets cleanup, path repair and population, then cleanup again, so fields added by
    /// PopulateQueryFieldsFromEntity also go through the unresolvable and duplicate-name removal.
    /// </summary>
    private void RepairAllQueryFields(Module module)
    {
        foreach (var query in module.DataQueries.ToList())
        {
            if (ShouldSkipQueryFieldMutation(query))
            {
                continue;
            }

            QueryFieldPathAuthoring.RemoveUnresolvableQueryFields(query);
            QueryFieldPathAuthoring.RemoveDuplicateQueryFieldsByName(query);
            QueryFieldPathAuthoring.RepairInvalidQueryFieldPaths(query);
            PopulateQueryFieldsFromEntity(query, skipExisting: true);
            QueryFieldPathAuthoring.RemoveUnresolvableQueryFields(query);
            QueryFieldPathAuthoring.RemoveDuplicateQueryFieldsByName(query);
        }
    }

    private static bool ShouldSkipQueryFieldMutation(DataQuery query) =>
        QueryFieldPathAuthoring.ShouldSkipQueryFieldMutation(query);

    /// <summary>
    /// Brings the primary query of entity back in line after one of its fields became a lookup to
    /// lookupEntityName: it removes the legacy field, repairs paths, adds a display field for the
    /// new navigation and refills the remaining fields.
    /// </summary>
    private void RepairPrimaryEntityQueryAfterLookupConversion(
        Module module,
        DataObject entity,
        string? legacyFieldName,
        string foreignKeyFieldName,
        string lookupEntityName)
    {
        // Prefers a query on this entity not named "$Export_System_Refresh_Token_Select_One"
        // (case-insensitive), and takes that one only if no other query matches. With queries A
        // (that name) and B both on the entity, B is picked; with only A, A is picked.
        var query = module.DataQueries.FirstOrDefault(q =>
                q.PrimaryEntity?.Guid == entity.Guid &&
                !string.Equals(q.Name, "$Export_System_Refresh_Token_Select_One", StringComparison.OrdinalIgnoreCase)) ??
            module.DataQueries.FirstOrDefault(q => q.PrimaryEntity?.Guid == entity.Guid);

        if (query == null)
        {
            return;
        }

        // A null or whitespace legacy name skips the removal step.
        if (!string.IsNullOrWhiteSpace(legacyFieldName))
        {
            QueryFieldPathAuthoring.RemoveQueryFieldsByName(query, legacyFieldName);
        }

        QueryFieldPathAuthoring.RemoveUnresolvableQueryFields(query);
        QueryFieldPathAuthoring.RemoveDuplicateQueryFieldsByName(query);
        QueryFieldPathAuthoring.RepairInvalidQueryFieldPaths(query);

        // The navigation-to-parent property is matched to lookupEntityName by name, ignoring case;
        // without a match no display field is added.
        var navToParent = entity.GetNavigationProperties()
            .OfType<NavigationToParentDataObjectProperty>()
            .FirstOrDefault(n => string.Equals(n.Name, lookupEntityName, StringComparison.OrdinalIgnoreCase));
        if (navToParent != null && query.PrimaryEntity != null)
        {
            QueryFieldPathAuthoring.TryAddNavigationDictionaryDisplayField(query, query.PrimaryEntity, navToParent);
        }

        // Population and cleanup run after the display field is added, so duplicates it may create
        // are removed.
        PopulateQueryFieldsFromEntity(query, skipExisting: true);
        QueryFieldPathAuthoring.RemoveUnresolvableQueryFields(query);
        QueryFieldPathAuthoring.RemoveDuplicateQueryFieldsByName(query);
    }

    /// <summary>
    /// Finds both entities by case-insensitive name, makes sure a foreign-key field exists on the
    /// child, then reuses a matching relation or creates a one-to-many relation stored on the
    /// child.
    /// </summary>
    private void UpsertRelation(Module module, RelationDefinition definition)
    {
        var parent = module.DataObjects.FirstOrDefault(e => string.Equals(e.Name, definition.ParentEntity, StringComparison.OrdinalIgnoreCase));
        var child = module.DataObjects.FirstOrDefault(e => string.Equals(e.Name, definition.ChildEntity, StringComparison.OrdinalIgnoreCase));
        if (parent == null || child == null)
        {
            throw new McpToolException("RelationEntityNotFound", "Cannot create relation for unknown entities.", new { definition.ParentEntity, definition.ChildEntity, parentExists = parent != null, childExists = child != null });
        }

        // The child field name always passes through NormalizeForeignKeyFieldName, even when
        // definition.ChildField is empty.
        var childFieldName = McpEntityRelationAuthoring.NormalizeForeignKeyFieldName(definition.ParentEntity, definition.ChildField);
        // A blank ParentField defaults to "Id".
        var parentFieldName = string.IsNullOrWhiteSpace(definition.ParentField) ? "Id" : definition.ParentField!;

        var parentField = parent.GetPlainProperties().FirstOrDefault(f => string.Equals(f.Name, parentFieldName, StringComparison.OrdinalIgnoreCase));
        // A child scalar named exactly like the parent entity, whose name differs from the
        // normalized one and which IsLikelyMisnamedForeignKeyScalar accepts, is preferred over a
        // field that already has the normalized name. It is then renamed below, not duplicated.
        var misnamedRelationField = child.GetPlainProperties()
            .FirstOrDefault(f => string.Equals(f.Name, definition.ParentEntity, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(f.Name, childFieldName, StringComparison.OrdinalIgnoreCase) &&
                McpEntityRelationAuthoring.IsLikelyMisnamedForeignKeyScalar(f));
        var childField = misnamedRelationField
            ?? child.GetPlainProperties().FirstOrDefault(f => string.Equals(f.Name, childFieldName, StringComparison.OrdinalIgnoreCase));
        if (parentField == null)
        {
            throw new McpToolException("RelationFieldNotFound", $"Parent field '{parentFieldName}' was not found on entity '{definition.ParentEntity}'.", new { definition.ParentEntity, definition.ChildEntity, parentField = parentFieldName, childField = "parent" });
        }

        // With no usable field a new Int foreign key is created. A misnamed field is renamed in
        // place, so existing references to that property object stay valid.
        if (childField == null)
        {
            childField = EnsureForeignKeyField(module, child, childFieldName);
        }
        else if (misnamedRelationField != null)
        {
            childField.Name = childFieldName;
        }

        // Runs on every path, so the foreign key's type always follows the parent field, including
        // a field just created as Int.
        EnsureForeignKeyFieldType(module, childField, childFieldName, parentField);

        // Matching uses reference equality on the parent entity and the field objects. If a
        // relation matches, only its navigation properties are ensured, and no second relation or
        // child tab is added.
        var existingRelation = child.Relations.FirstOrDefault(r =>
            r.ParentEntity == parent &&
            r.Fields.Any(f => f.ParentField == parentField && f.ChildField == childField));
        if (existingRelation != null)
        {
            McpEntityRelationAuthoring.EnsureRelationNavigationProperties(existingRelation, definition.CreateNavToParent, definition.CreateNavToChild);
            return;
        }

        // The relation comes from the parent's CreateRelation. ParentEntity and Type are then set
        // explicitly, and the relation is added to the child's Relations, not the parent's.
        var relation = (Relation)((IDataObject)parent).CreateRelation(child);
        relation.ParentEntity = parent;
        relation.Type = RelationType.OneToMany;
        relation.Fields.Add(new RelationField
        {
            ParentField = parentField,
            ChildField = childField
        });
        child.Relations.Add(relation);
        McpEntityRelationAuthoring.EnsureRelationNavigationProperties(relation, definition.CreateNavToParent, definition.CreateNavToChild);

        // Child tabs are added only for Entity-type parents when navigation to the child was
        // requested. No tab is added if no screen is found for the parent.
        if (definition.CreateNavToChild && parent.DomainType == Data.Contracts.Domain.DomainEntityType.Entity)
        {
            var hostScreen = McpTreeFolderRepair.FindScreenForEntity(module, parent.Name);
            if (hostScreen != null)
            {
                // Only the child of this relation is passed.
                EnsureMissingChildTabsOnParentScreen(module, hostScreen, new[] { child.Name });
            }
        }
    }

    /// <summary>
    /// Creates an Int plain property and maps it to the database after the type is set, so the
    /// mapper runs with the Int type in place. It then marks the property Secondary and appends it
    /// to the entity's Properties.
    /// </summary>
    private static PlainDataObjectProperty EnsureForeignKeyField(Module module, DataObject entity, string fieldName)
    {
        var field = (PlainDataObjectProperty)entity.CreatePlainProperty(fieldName);
        field.SpecialDataType = DatatypeSystem.Contracts.DataTypeGuids.Int;
        McpDatabaseFieldMapper.Apply(module, field);
        field.DomainType = Data.Contracts.Domain.DomainFieldType.Secondary;
        entity.Properties.Add(field);
        return field;
    }

    /// <summary>
    /// Renames the field and copies the parent field's SpecialDataType, falling back to Int when
    /// the parent has none. It then re-applies the database mapping, so the column follows the new
    /// name and type.
    /// </summary>
    private static void EnsureForeignKeyFieldType(
        Module module,
        PlainDataObjectProperty foreignKey,
        string fieldName,
        PlainDataObjectProperty parentField)
    {
        foreignKey.Name = fieldName;
        foreignKey.SpecialDataType = parentField.SpecialDataType ?? DatatypeSystem.Contracts.DataTypeGuids.Int;
        McpDatabaseFieldMapper.Apply(module, foreignKey);
    }

    private void CreateBackup(Solution solution)
    {
        // Only a solution that matches _solutionService.Value gets a backup next to its own path. Any other
        // solution is backed up through the standalone path, if one is set.
        if (_solutionService.Value == solution)
        {
            TryCreateMutationBackup(solution);
            return;
        }

        if (!string.IsNullOrWhiteSpace(_standalonePath))
        {
            McpProjectBackup.CreateSessionBackup(_standalonePath!);
        }
    }

    /// <summary>
    /// Returns the backup location, or null when the solution has no path or the backup call
    /// throws. Any exception is swallowed, so the mutation goes on without a backup.
    /// </summary>
    private string? TryCreateMutationBackup(Solution solution)
    {
        if (string.IsNullOrWhiteSpace(solution.SolutionPath))
        {
            return null;
        }

        try
        {
            return McpProjectBackup.CreateSessionBackup(solution.SolutionPath!);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Loads the backup as a baseline and compares artifact counts with the candidate. It returns
    /// silently when there is no backup directory or the baseline can't be loaded. When a loss is
    /// detected it restores the backup over the candidate's path, if known, and throws. Callers run
    /// it before Save, so the save is skipped.
    /// </summary>
    private void ValidateNoDestructiveArtifactLoss(string? backupPath, Solution candidate, string operation)
    {
        if (string.IsNullOrWhiteSpace(backupPath) || !Directory.Exists(backupPath))
        {
            return;
        }

        Solution baseline;
        try
        {
            baseline = (Solution)_solutionManager.Load(backupPath!, SerializationType.Json);
        }
        catch
        {
            return;
        }

        var before = ProjectArtifactCounts.FromModule(baseline.Module);
        var after = ProjectArtifactCounts.FromModule(candidate.Module);
        if (!LooksLikeDestructiveLoss(before, after))
        {
            return;
        }

        if (!string.IsNullOrWhiteSpace(candidate.SolutionPath))
        {
            McpProjectBackup.Restore(backupPath!, candidate.SolutionPath!);
        }

        throw new McpToolException(
            "DestructiveProjectSaveBlocked",
            "MCP blocked saving because the staged project lost most user artifacts compared with the pre-mutation backup. The project was restored from backup.",
            new { operation, backupPath, before, after });
    }

    /// <summary>
    /// User data objects: at least 5 before and fewer than half after, using integer division. From
    /// 7, 7/2 = 3, so 2 or fewer trips it; from 5, the limit is 2. Screens and wizards trip it only
    /// when they drop from at least 5 to zero. Totals: at least 20 before and under half after;
    /// from 21 the limit is 10, so 9 trips it.
    /// </summary>
    private static bool LooksLikeDestructiveLoss(ProjectArtifactCounts before, ProjectArtifactCounts after)
    {
        if (before.UserDataObjects >= 5 && after.UserDataObjects < Math.Max(1, before.UserDataObjects / 2))
        {
            return true;
        }

        if (before.Screens >= 5 && after.Screens == 0)
        {
            return true;
        }

        if (before.Wizards >= 5 && after.Wizards == 0)
        {
            return true;
        }

        if (before.TotalUserArtifacts >= 20 && after.TotalUserArtifacts < Math.Max(1, before.TotalUserArtifacts / 2))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full form: every error and warning with item, property and message.
    /// </summary>
    public object BuildValidationPayload(ValidationReport report) =>
        new
        {
            isValid = report.IsValid,
            errors = report.Errors.Select(e => new { item = e.Item, property = e.Property, message = e.Message }).ToArray(),
            warnings = report.Warnings.Select(e => new { item = e.Item, property = e.Property, message = e.Message }).ToArray()
        };

    /// <summary>
    /// Compact form: the full counts but only the first 5 errors and first 3 warnings, without the
    /// property.
    /// </summary>
    public object BuildCompactValidationPayload(ValidationReport report) =>
        new
        {
            isValid = report.IsValid,
            errorCount = report.Errors.Count,
            warningCount = report.Warnings.Count,
            errors = report.Errors.Take(5).Select(e => new { item = e.Item, message = e.Message }).ToArray(),
            warnings = report.Warnings.Take(3).Select(e => new { item = e.Item, message = e.Message }).ToArray()
        };

    public Module GetModule(string? projectPath, out Data.Solution? solution)
    {
        solution = GetMutationTargetSolution(projectPath);
        return solution.Module;
    }

    /// <summary>
    /// EnsureProjectLoaded always runs first. The staging solution is returned only when review is
    /// enabled, a staging copy exists and it is a Solution; otherwise the loaded solution is
    /// returned.
    /// </summary>
    private Solution GetMutationTargetSolution(string? projectPath)
    {
        var loaded = EnsureProjectLoaded(projectPath);
        if (_mutationReviewService.IsEnabled && _mutationReviewService.TryGetStagingSolution(out var staging) && staging is Solution stagingSolution)
        {
            return stagingSolution;
        }

        return loaded;
    }

    public IEnumerable<DataObject> ListEntities(Module module) =>
        module.DataObjects.OrderBy(x => x.Name);

    /// <summary>
    /// Matches names case-insensitively, returns the first match and throws EntityNotFound when
    /// none exists.
    /// </summary>
    public DataObject DescribeEntity(Module module, string name)
    {
        var entity = module.DataObjects.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        if (entity == null)
        {
            throw new McpToolException("EntityNotFound", $"Entity '{name}' was not found.", new { name });
        }

        return entity;
    }

    public EntityAuditResult SetEntityAudit(
        Module module,
        string entityName,
        IReadOnlyCollection<string> auditFields,
        bool auditAllEligibleFields,
        IReadOnlyCollection<string> auditChildren)
    {
        var entity = DescribeEntity(module, entityName);
        return EntityAuditAuthoring.Apply(module, entity, auditFields, auditAllEligibleFields, auditChildren);
    }

    /// <summary>
    /// Definitions with blank names, and names with no matching entity, are skipped without error.
    /// </summary>
    private static void ApplyBatchEntityAudit(Module module, IReadOnlyList<EntityDefinition> entities)
    {
        foreach (var definition in entities)
        {
            if (string.IsNullOrWhiteSpace(definition.Name))
            {
                continue;
            }

            var entity = module.DataObjects.FirstOrDefault(item =>
                string.Equals(item.Name, definition.Name, StringComparison.OrdinalIgnoreCase));
            if (entity != null)
            {
                EntityAuditAuthoring.ApplyFromGenerationDefinition(module, entity, definition);
            }
        }
    }

    public object CommitMutation(string operation, bool dryRun, bool confirmed, string? projectPath, Action<Module> apply, Func<Module, object?>? payloadFactory = null)
    {
        var loaded = EnsureProjectLoaded(projectPath);
        var solution = GetMutationTargetSolution(projectPath);
        var module = solution.Module;

        // A dry run never calls apply. It validates the current solution and builds the payload
        // from the unchanged module.
        if (dryRun)
        {
            return McpResultFactory.Success(operation, false, null, null, BuildValidationPayload(Validate(solution)), null, payloadFactory?.Invoke(module));
        }

        // Confirmation is required only when the option is set, the call is unconfirmed and review
        // mode is off.
        if (_options.RequireDryRunForBatch && !confirmed && !_mutationReviewService.IsEnabled)
        {
            return McpResultFactory.Error("DryRunRequired", "Mutation rejected because confirmed=true is required when dryRun=false.");
        }

        string? backupPath = null;
        // With review enabled, a backup is taken only for the first mutation of a session, and
        // only when AutoBackupBeforeMutation is on. The call throws if no session could be
        // started.
        if (_mutationReviewService.IsEnabled)
        {
            if (!_mutationReviewService.HasPendingSession && _options.AutoBackupBeforeMutation)
            {
                backupPath = TryCreateMutationBackup(loaded);
            }

            _mutationReviewService.EnsureSessionStarted(loaded, backupPath);
            if (!_mutationReviewService.HasPendingSession)
            {
                throw new McpToolException(
                    "McpStagingUnavailable",
                    "Не удалось начать черновик MCP. Убедитесь, что проект сохранён на диск и открыт в Desktop.",
                    null);
            }

            // The target is resolved again because starting the session can create the staging
            // solution, which differs from the one resolved at the top; apply then changes the
            // staging copy.
            solution = GetMutationTargetSolution(projectPath);
            module = solution.Module;
            apply(module);
            _mutationReviewService.RegisterMutation(operation);
            var stagingValidation = Validate(solution);
            // In AiChat mode the payload is compact, targetMutated is false and no review snapshot
            // is attached; other modes return the full payload with a snapshot.
            var reviewMode = McpReviewModeScope.EffectiveMode(_options.ReviewMode);
            var compactReview = reviewMode == McpReviewMode.AiChat;
            return McpResultFactory.Success(
                operation,
                false,
                null,
                null,
                compactReview ? BuildCompactValidationPayload(stagingValidation) : BuildValidationPayload(stagingValidation),
                backupPath,
                new
                {
                    targetMutated = !compactReview,
                    message = compactReview
                        ? "Изменения будут применены к проекту автоматически в конце ответа ассистента."
                        : "Изменения накоплены в черновике MCP. Не используйте confirmed:true для каждого шага — вызовите cc_mcp_show_pending_review один раз в конце (enum, сущности, поля, связи, query, wizard, экраны в одном окне).",
                    review = compactReview ? null : _mutationReviewService.BuildReviewSnapshot()
                });
        }

        if (_options.AutoBackupBeforeMutation)
        {
            backupPath = TryCreateMutationBackup(loaded);
        }

        // On the direct path apply changes the loaded module in place.
        apply(module);

        var validation = Validate(solution);
        // When this error is returned, the in-memory module keeps the applied changes; nothing is
        // saved or restored.
        if (_options.SaveOnlyWhenValid && !validation.IsValid)
        {
            return McpResultFactory.Error("ValidationFailed", "Project validation failed after mutation.", BuildValidationPayload(validation));
        }

        // Any exception from the loss guard, save, reload or post-save validation restores the
        // backup when both paths are known. It is then rethrown as MutationFailed with the
        // original message and exception type name, and this includes the guard's own
        // McpToolException.
        try
        {
            ValidateNoDestructiveArtifactLoss(backupPath, solution, operation);
            Save(solution);
            // The payload and post-save validation use the reloaded solution, not the in-memory
            // one.
            var reloaded = Reload(solution);
            var postSaveValidation = Validate(reloaded);
            return McpResultFactory.Success(operation, true, null, null, BuildValidationPayload(postSaveValidation), backupPath, payloadFactory?.Invoke(reloaded.Module));
        }
        catch (Exception ex)
        {
            if (!string.IsNullOrWhiteSpace(backupPath) && !string.IsNullOrWhiteSpace(solution.SolutionPath))
            {
                McpProjectBackup.Restore(backupPath!, solution.SolutionPath!);
            }

            throw new McpToolException("MutationFailed", ex.Message, new { operation, backupPath, exception = ex.GetType().Name });
        }
    }

    /// <summary>
    /// Finalizes a review session. Validation runs before the repairs, so the reported result
    /// reflects the staged state before repair.
    /// </summary>
    public object CommitPendingChanges(Solution solution, string operation, Func<object?> payloadFactory)
    {
        var validation = Validate(solution);
        if (_options.SaveOnlyWhenValid && !validation.IsValid)
        {
            throw new McpToolException("ValidationFailed", FormatValidationFailureMessage(validation), BuildValidationPayload(validation));
        }

        // The save path must resolve, or the call throws before any repair or save.
        var savePath = ResolveProjectPath(solution);
        if (string.IsNullOrWhiteSpace(savePath))
        {
            throw new McpToolException(
                "ProjectPathUnknown",
                "Project path is not known for save. Open the project in Desktop (with a saved path) or pass projectPath in MCP calls.",
                null);
        }

        try
        {
            // Repairs run before the loss guard, so the guard compares the repaired module with
            // the session backup.
            RestoreBaselineModuleName(solution.Module);
            RepairProjectArtifacts(solution.Module);
            RemoveDuplicateNamedModuleArtifacts(solution.Module);
            ValidateNoDestructiveArtifactLoss(_mutationReviewService.TryGetSessionBackupPath(), solution, operation);
            Save(solution);
            // The session is completed only after Save succeeds. If an earlier step throws, it
            // stays pending.
            _mutationReviewService.CompleteSession();
            ScheduleReloadLiveProjectUi(savePath);
            return McpResultFactory.Success(
                operation,
                true,
                null,
                null,
                BuildValidationPayload(validation),
                null,
                payloadFactory?.Invoke());
        }
        catch (Exception ex)
        {
            throw new McpToolException("MutationFailed", ex.Message, new { operation, exception = ex.GetType().Name });
        }
    }

    /// <summary>
    /// Runs the refresh-token client-id repair first, then the general MCP artifact consistency
    /// repair.
    /// </summary>
    public void RepairProjectConsistency(Module module)
    {
        RepairSystemRefreshTokenClientId(module);
        RepairMcpArtifactConsistency(module);
    }
}
