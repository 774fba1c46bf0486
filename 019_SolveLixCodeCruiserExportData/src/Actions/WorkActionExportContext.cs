/*
 * Decides how work actions are exported against an IExportContext. ResolveActionItem returns most
 * items unchanged and returns null for wizard actions whose wizard is not exported. It expands a
 * create-new-from-screens-group action into a group that holds a cloned create-new wizard action
 * for each default screen that has a suitable one. Method names join the owner's camel-cased
 * prefix with the action name. Owners are taken from the item's bound owner when present, or else
 * from the given owner, and are then reduced to their origin.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Screens;
using SolveLix.Common;
using ActionType = SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType;
using ActionGroup = SolveLix.CodeCruiser.Data.Actions.Base.ActionGroup;
using WizardAction = SolveLix.CodeCruiser.Data.Actions.WizardAction;

namespace SolveLix.CodeCruiser.Export.Data.Actions;

public abstract class WorkActionExportContext : IWorkActionExportContext
{
    protected WorkActionExportContext(IExportContext exportContext)
    {
        ExportContext = exportContext;
    }

    public IExportContext ExportContext { get; private set; }

    public IActionItem ResolveActionItem(IActionOwner owner, IActionItem actionItem)
    {
        // Only the group case below uses the resolved owner, whose name goes into each clone's
        // wrapper. The other branches ignore it.
        owner = ResolveOwner(owner, actionItem);

        if (actionItem.Type == WorkActionItemType.Action)
        {
            var action = (IAction) actionItem;

            switch (action.ActionType)
            {
                case ActionType.WizardEdit:
                case ActionType.WizardView:
                case ActionType.WizardCreateNew:

                    var wizardAction =  (IWizardAction) action;
                    
                    // A wizard action is replaced by null when its wizard is not among the
                    // exported wizards.
                    return HasWizard(wizardAction) ? actionItem : null;

                case ActionType.CreateNewFromScreensGroup:
                {
                    var group = new ActionGroup
                    {
                        Name = "CreateNewGroup",
                        DisplayName = ExportContext.CommonResources.GetStandardActionName(ActionType.CreateNewFromScreensGroup)
                    };

                    // Only screens for which IsDefault holds add entries, and the entries follow
                    // the order of ExportScreens.
                    var screens = ExportContext
                        .ExportScreens.Where(s => s.IsDefault());

                    foreach (var screen in screens)
                    {
                        var screenMainGrid = screen.GetDefaultScreenMainGrid();

                        var newWizardAction = screenMainGrid.Actions
                            .OfType<WizardAction>()
                            .FirstOrDefault(a => a.ActionType == ActionType.WizardCreateNew);

                        if (newWizardAction == null) continue;

                        if (newWizardAction.Inputs.Any(input => input.IsDependOnContext())) continue;
                            
                        // The owner and display name below are set on the clone, not on the action
                        // held by the screen's grid.
                        var clonedEntry = (WizardAction) newWizardAction.Clone(null);
                        
                        // we assign screen name as an owner of the wizard action
                        clonedEntry.BindedOwner =  screenMainGrid
                            .GetWrapper(screen.Name)
                            .GetWrapper(owner.Name);

                        // Example: if CreateNewTitleFormat were "New {0}" and the screen's display
                        // name "Orders", the entry would read "New Orders".
                        clonedEntry.DisplayName = string.Format(ExportContext.CommonResources.CreateNewTitleFormat, screen.DisplayName);

                        group.Items.Add(clonedEntry);
                    }

                    // The group is returned even when no screen added an entry, so it can be
                    // empty.
                    return group;
                }
            }
        }

        return actionItem;
    }

    private bool HasWizard(IWizardAction action)
    {
        return GetWizard(action) != null;
    }

    public IWizard GetWizard(IWizardAction action)
    {
        // NOTE: a work action does not export a wizard when it is not part of the work

        var wizard = action.Wizard;

        // IWizard is an interface, so != compares references. The action's wizard must be the same
        // object as one in ExportWizards, or the method returns null.
        if (ExportContext.ExportWizards.All(w => w != wizard)) return null;

        return wizard;
    }

    public string GetActionMethodName(IActionOwner owner, IAction actionItem)
    {
        var ownerPrefix = owner.GetMethodPrefix().ToCamelCase();

        var methodName = actionItem as ActionBase;
        // Items that do not derive from ActionBase have no name here and give null. Example: if
        // ToCamelCase turns "OrderGrid" into "orderGrid", an action named "Save" gives
        // "orderGridSave".
        if (methodName == null) return null;

        return $"{ownerPrefix}{methodName.Name}";
    }

    public IActionOwner ResolveOwner(IActionOwner owner, IActionItem actionItem)
    {
        // A bound owner on the item takes precedence over the passed owner, and GetOrigin is
        // applied in both cases.
        return (actionItem.BindedOwner ?? owner).GetOrigin();
    }

    public IActionOwner GetGroupOwner(IActionOwner owner, ActionGroup group)
    {
        return owner.GetWrapper(null, group.Name);
    }
}
