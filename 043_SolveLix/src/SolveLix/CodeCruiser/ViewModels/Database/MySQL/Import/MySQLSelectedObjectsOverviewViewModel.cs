/*
 * MySQL version of the selected-objects overview dialog. It passes the command factory, windows
 * service and dialog commands through unchanged and supplies the MySQL object property
 * descriptors.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Common.Resources;
using SolveLix.Database.MySQL;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    public sealed class MySQLSelectedObjectsOverviewViewModel : SelectedObjectsOverviewViewModel
    {
        /// <summary>
        /// Adds one extra grid column, headed by the localized SchemaName resource and paired with
        /// the string "Schema".
        /// </summary>
        public MySQLSelectedObjectsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands)
            : base(commandFactory, windowsService, commands, MySQLPlatformManager.ObjectPropertyDescriptors,
                  new ExtraGridColumn(new StringResource(typeof(Properties.Resources), nameof(Properties.Resources.SchemaName)), "Schema"))
        { }
    }
}
