/*
 * Extends the work-action context with what GUI generation needs for an action item: its
 * permissions, image, resource link and generated class name.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;

public interface IGuiWorkActionExportContext: IWorkActionExportContext
{
    /// <summary>
    /// The owner is passed as well as the item, so permissions can depend on where the item is
    /// placed.
    /// </summary>
    IReadOnlyCollection<Permission> GetActionPermissions(IActionOwner owner, IActionItem actionItem);

    string GetActionImage(IActionItem actionItem);

    ResourceLink AddResource(IActionOwner owner, IActionItem actionItem);

    string GetActionClassName(IActionItem actionItem);
}
