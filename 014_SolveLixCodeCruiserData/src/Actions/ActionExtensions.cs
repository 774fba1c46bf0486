/*
 * Keeps the standard actions of grid block regions in step with their data: wizard create, edit
 * and view actions for the region's primary entity, plus a delete action and a refresh action.
 * CreateDefaultActions and RefreshActions both go through one routine, which either only updates
 * actions already present or also adds the missing ones, and then rebuilds their inputs. Lookups
 * walk nested action groups through Recursive, so an action kept inside a group is found rather
 * than duplicated. RefreshInputs(null) is called on every action before it is returned by a
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Screens;

namespace SolveLix.CodeCruiser.Data.Actions;

public static class ActionExtensions
{
    /// <summary>
    /// Walks the tree pre-order and lazily: a group is yielded before its own items, and nested
    /// groups are walked at any depth.
    /// </summary>
    public static IEnumerable<IActionItem> Recursive(this IEnumerable<IActionItem> actions)
    {
        foreach (var action in actions)
        {
            yield return action;
            if (action is ActionGroup group)
                foreach (var actionItem in group.Items.Recursive())
                    yield return actionItem;
        }
    }

    /// <summary>
    /// Only grid blocks get default actions, and other block types are left untouched. setPosition
    /// is called once for each default action that exists after the pass, so the caller can place
    /// it.
    /// </summary>
    public static void CreateDefaultActions(this BlockRegion region, Screen screen, ISolution solution, Action<ActionBase>? setPosition = null) 
    {
        if (region.ScreenBlock == null || region.ScreenBlock.Type != ScreenBlockType.Grid) 
            return;
        
        RefreshAndAddDefaultsActions(region, screen, solution, true, setPosition);
    }

    /// <summary>
    /// Runs the same pass without adding anything, so missing default actions stay missing and
    /// existing ones get their inputs rebuilt.
    /// </summary>
    public static void RefreshActions(this BlockRegion region, Screen screen, ISolution solution)
    {
        if (region.ScreenBlock == null || region.ScreenBlock.Type != ScreenBlockType.Grid) 
            return;
        
        RefreshAndAddDefaultsActions(region, screen, solution, false);
    }

    private static void RefreshAndAddDefaultsActions(this BlockRegion region, Screen screen, ISolution solution, 
        bool addDefaultActions, Action<ActionBase>? setPosition = null)
    {
        // A no-op default lets later steps call setPosition without null checks.
        setPosition ??= _ => { };

        // With no data source there is no entity to act on, so every action on the region is
        // removed, custom ones included.
        if (region.ScreenBlock == null || region.ScreenBlock.DataSource == null)
        {
            region.Actions.Clear();
            return;
        }
            
        var entity = region.ScreenBlock.DataSource.PrimaryEntity;
        // Only the first wizard whose model is the primary entity is used. With no wizard, the
        // delete and refresh actions are still handled.
        var wizard = solution.Module.Wizards.FirstOrDefault(w => w.Model == entity);
        if (wizard != null)
        {
            var createAction = region.GetWizardAction(ActionType.WizardCreateNew, wizard, addDefaultActions);
            if (createAction != null) {
                // System-defined field inputs are dropped and rebuilt, so a relation removed since
                // the last pass leaves no stale link. Inputs that are not system-defined are kept.
                createAction.RemoveSystemDefinedDefaults();
                // Each relation in which this region is the child adds links from the parent
                // region's fields.
                foreach (var relation in screen.BlockRelations.Where(r => r.Child == region))
                {
                    createAction.AddSystemDefinedDefaults(relation);
                }
                setPosition(createAction);
            }

            var updateAction = region.GetWizardAction(ActionType.WizardEdit, wizard, addDefaultActions);
            if (updateAction != null)
            {
                // Edit and view act on one row, so their key inputs are rebuilt from the region's
                // key.
                updateAction.ResetKeyInputs(region);
                setPosition(updateAction);
            }

            var readAction = region.GetWizardAction(ActionType.WizardView, wizard, addDefaultActions);
            if (readAction != null)
            {
                readAction.ResetKeyInputs(region);
                setPosition(readAction);
            }
        }

        // A delete action is reused only if its Entity matches the primary entity, so one for
        // another entity is not taken over.
        var deleteAction = region.GetOrAddAction(
            () => new DeleteEntityAction(),
            a => a.Entity == region.ScreenBlock.DataSource.PrimaryEntity, addDefaultActions);
        if (deleteAction != null)
        {
            deleteAction.Entity = region.ScreenBlock.DataSource.PrimaryEntity;
            deleteAction.ResetKeyInputs(region);
            setPosition(deleteAction);
        }

        var refreshAction = region.GetOrAddAction(() => new RefreshAction(),
            a => a.ActionType == ActionType.Refresh, addDefaultActions);
        if (refreshAction != null)
        {
            setPosition(refreshAction);
        }
    }

    /// <summary>
    /// Lookup only, it never creates an action. It expects the region to have a screen block and a
    /// data source, because the predicate reads them.
    /// </summary>
    public static WizardAction? GetWizardAction(this BlockRegion owner, ActionType type)
    {
        return owner.GetAction<WizardAction>(action =>
            action.ActionType == type &&
            action.Wizard != null &&
            action.Wizard.Model == owner.ScreenBlock.DataSource.PrimaryEntity
        );
    }

    /// <summary>
    /// Matches on the exact wizard instance and not only on its model.
    /// </summary>
    private static WizardAction? GetWizardAction(this IActionOwner owner, ActionType type, IWizard wizard,
        bool addNew)
    {
        return owner.GetOrAddAction(() =>
                wizard != null ? new WizardAction(type) { Wizard = wizard } : null,
            a => a.ActionType == type && a.Wizard != null && a.Wizard == wizard, addNew);
    }

    public static T? GetAction<T>(this IActionOwner owner, Func<T, bool>? predicate = null) where T : ActionBase
    {
        return owner.GetOrAddAction<T>(null, predicate, false);
    }

    /// <summary>
    /// Returns the first T, in pre-order, that meets the predicate. When none exists and addNew is
    /// set, createFunc builds one, and it is named after its ActionType ("G" gives the enum name,
    /// e.g. WizardEdit). The new action is appended to the top level of owner.Actions, never into a
    /// group.
    /// </summary>
    private static T? GetOrAddAction<T>(this IActionOwner owner, Func<T>? createFunc, Func<T, bool>? predicate,
        bool addNew) where T : ActionBase
    {
        predicate ??= _ => true;
        
        var action = owner.Actions.Recursive().OfType<T>().FirstOrDefault(predicate);
        if (action == null && addNew)
        {
            action = createFunc();
            action.Name = action.ActionType.ToString("G");
            owner.Actions.Add(action);
        }

        if (action != null) action.RefreshInputs(null);
        return action;
    }

    private static void RemoveSystemDefinedDefaults(this ActionBase action)
    {
        // ToArray takes a snapshot so that removing items doesn't change the collection while it
        // is being enumerated. Key inputs are left to ResetKeyInputs.
        foreach (var input in action.Inputs.Where(i => i.IsSystemDefined && i.Member.Type == LinkType.Field)
                     .ToArray())
        {
            action.Inputs.Remove(input);
        }
    }

    private static void AddSystemDefinedDefaults(this ActionBase action, ScreenBlockRelation blockRelation)
    {
        foreach (var field in blockRelation.Fields)
        {
            // Relation fields are matched to the child entity's fields by name, and a field with
            // no match is skipped.
            var childField =
                blockRelation.Child.ScreenBlock.DataSource.PrimaryEntity.Fields.FirstOrDefault(f =>
                    f.Name == field.ChildField.Name);
            if (childField == null) continue;
            
            var member = new PropertyInputMember(childField, LinkType.Field);
            // An input that already targets this member is kept as is, so repeated passes add no
            // duplicates.
            if (!action.Inputs.Any(i => Equals(i.Member, member)))
            {
                var value = new Input(new PropertyInputMember(childField, LinkType.Field),
                    new RegionLinkInputValue(blockRelation.Parent, field.ParentField), true);
                action.Inputs.Add(value);
            }
        }
    }

    private static void ResetKeyInputs(this ActionBase action, BlockRegion region)
    {
        // Every key input is dropped, whoever set it, and then rebuilt from the primary entity's
        // key.
        foreach (var input in action.Inputs.Where(i => i.Member.Type == LinkType.EntityKey).ToArray())
        {
            action.Inputs.Remove(input);
        }

        foreach (var keyField in region.ScreenBlock.DataSource.PrimaryEntity.Key.Fields)
        {
            // Each key field is matched by name in the data source's Entity key. For example, a
            // primary key {Id} with an Entity key {Id} links Id to the region. With no match, the
            // input is still added, with a null value.
            var parentField =
                region.ScreenBlock.DataSource.Entity.Key.Fields.FirstOrDefault(f => f.Name == keyField.Name);
            RegionLinkInputValue? value = null;

            if (parentField != null)
            {
                value = new RegionLinkInputValue(region, parentField);
            }

            var input = new Input(new PropertyInputMember(keyField, LinkType.EntityKey), value, true);
            action.Inputs.Add(input);
        }
    }
}
