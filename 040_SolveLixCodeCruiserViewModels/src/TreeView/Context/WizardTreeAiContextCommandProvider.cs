/*
 * Supplies AI context-menu entries for wizards. A selected wizard gets one "Reconstruct Wizard"
 * action built on the UI repair tool set, and folders whose supported children include wizards get
 * the base class's wizards-section Generate and Reconstruct submenus. ResolveEntityName returns
 * the wizard model's name for wizards and defers to the base for other items.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

public class WizardTreeAiContextCommandProvider : TreeAiActionCommandProviderBase
{
    public WizardTreeAiContextCommandProvider(
        IAiChatPromptLauncher promptLauncher,
        ICommandFactory commandFactory)
        : base(promptLauncher, commandFactory)
    {
    }

    public override bool CanProvide(ITreeItemViewModel item)
    {
        if (item is WizardViewModel)
            return true;

        // Folders are accepted only when WizardViewModel appears in SupportedChildren; every other
        // item kind is declined.
        return item is TypeFolderViewModel typeFolder
            && typeFolder.SupportedChildren.Contains(typeof(WizardViewModel));
    }

    protected override IEnumerable<TreeContextCommandItem> GetCommandItems(
        TreeContextMenuRequest request)
    {
        var item = request.SelectedItem;

        if (item is WizardViewModel)
        {
            yield return CreatePromptAction(
                "Reconstruct Wizard",
                TreeAiActionKind.Reconstruct,
                "wizard",
                "Reconstruct wizard {Name}: ensure pages/controls match the related entity fields and status fields use status controls where needed.",
                TreeAiPromptCatalog.EnsureUiRepairTools,
                item);
            // Ends the sequence so a wizard yields exactly one entry and never the section
            // submenus.
            yield break;
        }

        yield return BuildWizardsSectionGenerateSubMenu(item, "wizards");
        yield return BuildWizardsSectionReconstructSubMenu(item, "wizards");
    }

    protected override string ResolveEntityName(ITreeItemViewModel item)
    {
        return item is WizardViewModel wizard
            ? wizard.Model.Name
            : base.ResolveEntityName(item);
    }
}
