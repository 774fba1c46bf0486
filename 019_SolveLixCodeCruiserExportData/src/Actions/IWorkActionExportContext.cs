/*
 * Shared context for exporting work actions. It gives access to the export context and resolves an
 * action item's effective item, owner, method name, group owner and wizard.
 */
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources;

namespace SolveLix.CodeCruiser.Export.Data.Actions;

public interface IWorkActionExportContext
{
    IExportContext ExportContext { get; }

    /// <summary>
    /// Both resolve methods take the owner and the item together.
    /// </summary>
    IActionItem ResolveActionItem(IActionOwner owner, IActionItem actionItem);

    IActionOwner ResolveOwner(IActionOwner owner, IActionItem actionItem);

    string GetActionMethodName(IActionOwner owner, IAction actionItem);

    IActionOwner GetGroupOwner(IActionOwner owner, ActionGroup group);

    IWizard GetWizard(IWizardAction action);
}
