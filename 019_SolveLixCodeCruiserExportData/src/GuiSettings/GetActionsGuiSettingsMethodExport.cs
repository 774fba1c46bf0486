/*
 * Immutable carrier for one exported get-actions method: the action owner, the method name and the
 * GUI action items it returns, all fixed at construction.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;

namespace SolveLix.CodeCruiser.Export.Data.GuiSettings;

public sealed class GetActionsGuiSettingsMethodExport
{
    public GetActionsGuiSettingsMethodExport(
        IActionOwner owner,
        string name,
        IReadOnlyCollection<GuiWorkActionItemExport> actions)
    {
        Owner = owner;
        Name = name;
        Actions = actions;
    }

    public IActionOwner Owner { get; private set; }

    public string Name { get; private set; }

    public IReadOnlyCollection<GuiWorkActionItemExport> Actions { get; private set; }
}
