/*
 * Works out the GUI-side details for an exported action: its permissions, icon name, CSS-like
 * class name and display-text resource. Each lookup first tries to cast the item to ActionBase and
 * switches on its ActionType. Permissions are resolved from the entity, wizard model or custom
 * implementation behind the action. Resources are added to the shared ResourcesContainer given to
 * the constructor, so every action of an export run lands in the same "ActionsResources" class.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;
using SolveLix.CodeCruiser.Export.Data.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings
{
    public sealed class GuiWorkActionExportContext : WorkActionExportContext, IGuiWorkActionExportContext
    {
        public GuiWorkActionExportContext(IExportContext exportContext, ResourcesContainer resources) : base(exportContext)
        {
            Resources = resources;
        }

        private ResourcesContainer Resources { get; set; }

        /// <summary>
        /// Returns at most one permission and never null. Items that are not ActionBase and action
        /// types with no case get an empty array.
        /// </summary>
        public IReadOnlyCollection<Permission> GetActionPermissions(IActionOwner owner, IActionItem actionItem)
        {
            var action = actionItem as ActionBase;
            if (action == null)
                return Array.Empty<Permission>();
            switch (action.ActionType)
            {
                // The three wizard types differ only in the permission kind they ask of the
                // wizard's model: Create, Update or Read.
                case ActionType.WizardCreateNew:
                    return GetWizardActionPermissions(action, SecurityPermission.Create);
                case ActionType.WizardEdit:
                    return GetWizardActionPermissions(action, SecurityPermission.Update);
                case ActionType.WizardView:
                    return GetWizardActionPermissions(action, SecurityPermission.Read);
                case ActionType.OpenReports:
                    // Open-reports reads the Read permission of the entity behind the owning
                    // block's data source. Owners whose origin is not a BlockRegion give no
                    // permission.
                    var region = owner.GetOrigin() as BlockRegion;
                    if (region == null)
                        return Array.Empty<Permission>();

                    var permission = region.ScreenBlock.DataSource.Entity?.ResolvePermissionHolder(SecurityPermission.Read)?.Permission;
                    return permission == null ? Array.Empty<Permission>() : new[] {permission};
                case ActionType.DeleteEntity:
                    // Delete and change-status cast the action to their concrete type and ask
                    // their own entity for Delete or Update.
                    var deletePermission = ((DeleteEntityAction) action).Entity?.ResolvePermissionHolder(SecurityPermission.Delete)?.Permission;
                    return deletePermission == null ? Array.Empty<Permission>() : new[] {deletePermission};
                case ActionType.ChangeStatus:
                    var changeStatusPermission = ((ChangeStatusAction)action).Entity?.ResolvePermissionHolder(SecurityPermission.Update)?.Permission;
                    return changeStatusPermission == null ? Array.Empty<Permission>() : new[] { changeStatusPermission };
                case ActionType.CustomClient:
                // Both custom kinds resolve the Execute permission on the action's Implementation.
                case ActionType.CustomServer:
                    var p = ((ICustomAction) action).Implementation.ResolvePermissionHolder(SecurityPermission.Execute)?.Permission;
                    return p == null ? Array.Empty<Permission>() : new[] {p};
                default:
                    return Array.Empty<Permission>();
            }
        }

        /// <summary>
        /// Yields an empty array when the wizard's model is not an IEntity. Otherwise it yields the
        /// entity's permission for the requested kind, if one resolves.
        /// </summary>
        private static IReadOnlyCollection<Permission> GetWizardActionPermissions(ActionBase action, SecurityPermission type)
        {
            if (!(((WizardAction) action).Wizard.Model is IEntity entity))
                return Array.Empty<Permission>();

            var permission = entity?.ResolvePermissionHolder(type)?.Permission;
            return permission == null ? Array.Empty<Permission>() : new[] {permission};
        }

        /// <summary>
        /// An explicitly set image link wins. Otherwise a fixed icon name is chosen by type. For
        /// example, WizardEdit with a default link gives "action-edit". ChangeStatus and every
        /// unlisted type give "action-custom".
        /// </summary>
        public string GetActionImage(IActionItem actionItem)
        {
            var action = actionItem as ActionBase;
            if (action == null)
                return null;

            var link = action.ImageLink;
            if (!link.IsDefault)
                return link.NameBase;

            switch (action.ActionType)
            {
                case ActionType.WizardCreateNew:
                case ActionType.CreateNewFromScreensGroup:
                    return "action-create-new";
                case ActionType.WizardEdit:
                    return "action-edit";
                case ActionType.WizardView:
                    return "action-view";
                case ActionType.DeleteEntity:
                    return "action-delete";
                case ActionType.ChangeStatus:
                    return "action-custom";
                case ActionType.Refresh:
                    return "action-refresh";
                case ActionType.OpenReports:
                case ActionType.Report:
                    return "action-open-report";
                default:
                    return "action-custom";
            }
        }

        /// <summary>
        /// The resource name joins the owner's resource prefix with the item name. The value is the
        /// display text from GetResourceValue. The entry is registered under ResourcesClassName,
        /// and the returned link points to it.
        /// </summary>
        public ResourceLink AddResource(IActionOwner owner, IActionItem actionItem)
        {
            var resourceName = ResourceHelper.GetResourceName(owner.GetResourcePrefix(), actionItem.Name);
            var resourceValue = GetResourceValue(actionItem);

            return Resources.AddResource(actionItem, ResourcesClassName, resourceName, resourceValue, null);
        }

        /// <summary>
        /// Uses the same image link as GetActionImage: its NameBase when set, else "default"; null
        /// for items that are not ActionBase.
        /// </summary>
        public string GetActionClassName(IActionItem actionItem)
        {
            var action = actionItem as ActionBase;
            if (action == null)
                return null;

            if (!action.ImageLink.IsDefault)
                return action.ImageLink.NameBase;
            return "default";
        }

        /// <summary>
        /// Falls back to the common standard name for the action type only when DisplayName is null
        /// or empty and the item is an IAction. Otherwise an empty DisplayName is returned as is.
        /// </summary>
        private string GetResourceValue(IActionItem actionItem)
        {
            var resourceValue = actionItem.DisplayName;
            if (string.IsNullOrEmpty(resourceValue))
            {
                if (actionItem is IAction action)
                    resourceValue = ExportContext.CommonResources.GetStandardActionName(action.ActionType);
            }

            return resourceValue;
        }

        public const string ResourcesClassName = "ActionsResources";
    }
}
