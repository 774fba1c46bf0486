/*
 * Relation dialog view model that passes the dialog commands and windows service to its base and
 * keeps the given module in a private field.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs;

public sealed class RelationDialogViewModel(IDialogCommands commands, IWindowsService windowsService, Module module) :
    BaseRelationDialogViewModel(commands, windowsService)
{
    private readonly Module _module = module;
}
