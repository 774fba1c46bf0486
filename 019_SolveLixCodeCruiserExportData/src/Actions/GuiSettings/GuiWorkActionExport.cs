/*
 * Holds the data exported for one GUI action item. The action name, wizard name, numeric action
 * type and permissions are fixed when the object is built. The image, class name, position,
 * toolbar alignment and resource link go to the base class. Entity controller, status field,
 * status options and shortcut can be set afterwards, and Type always reports
 * WorkActionItemType.Action.
 */
using System.Collections.Generic;
using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings
{
    public sealed class GuiWorkActionExport : GuiWorkActionItemExport
    {
        /// <summary>
        /// The constructor arguments usually come from GuiWorkActionExportContext, which computes
        /// permissions, image, class name and resource link for an action.
        /// </summary>
        public GuiWorkActionExport(
            string actionName,
            string wizardName,
            int actionType,
            IReadOnlyCollection<Permission> permissions,
            string image,
            string className,
            ActionPosition position,
            ActionToolbarAlligement toolbarAlligement,
            ResourceLink resourceLink
        ) : base(image, className, position, toolbarAlligement, resourceLink)
        {
            ActionName = actionName;
            WizardName = wizardName;
            ActionType = actionType;
            Permissions = permissions;
        }

        public string ActionName { get; private set; }

        public string WizardName { get; private set; }

        public int ActionType { get; private set; }

        public IReadOnlyCollection<Permission> Permissions { get; private set; }

        public string EntityController { get; set; }

        public string StatusField { get; set; }

        public CustomViewerOption[] StatusOptions { get; set; }

        public override WorkActionItemType Type
        {
            get { return WorkActionItemType.Action; }
        }

        public ShortcutKey Shortcut { get; set; }
    }
}
