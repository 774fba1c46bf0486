using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Common.Resources;
using SolveLix.Database.Oracle;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import;

/// <summary>
/// The overview for the selected relations for a recipe creation or editing.
/// </summary>
public sealed class OracleSelectedRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
{
    /// <summary>
    /// Initializes an instance of the <see cref="OracleSelectedRelationsOverviewViewModel"/>.
    /// </summary>
    /// <param name="commandFactory">The factory for creating commands.</param>
    /// <param name="windowsService">The service for displaying dialogs.</param>
    /// <param name="commands">The commands for a code cruiser dialog.</param>
    public OracleSelectedRelationsOverviewViewModel(
        ICommandFactory commandFactory,
        IWindowsService windowsService,
        ICodeCruiserDialogCommands commands)
        : base(
            commandFactory,
            windowsService,
            commands,
            OraclePlatformManager.ObjectPropertyDescriptors,
            new ExtraGridColumn(new StringResource(typeof(Resources), nameof(Resources.TableName)), nameof(ImportPairViewModel.TableName)),
            new ExtraGridColumn(new StringResource(typeof(Resources), nameof(Resources.RefTableName)), nameof(ImportPairViewModel.ReferenceTableName)))
    {
    }
}
