/*
 * MySQL version of the selected-relations overview dialog. It is built like the objects overview,
 * from the same services and the MySQL object property descriptors, but adds relation-specific
 * columns.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Common.Resources;
using SolveLix.Database.MySQL;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import
{
    public sealed class MySQLSelectedRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
    {
        /// <summary>
        /// Two extra grid columns follow, in this order. Each pairs a localized header resource
        /// with a name string: TableName with "TableName", then RefTableName with
        /// "ReferenceTableName".
        /// </summary>
        public MySQLSelectedRelationsOverviewViewModel(ICommandFactory commandFactory, IWindowsService windowsService, ICodeCruiserDialogCommands commands)
            : base(commandFactory, windowsService, commands, MySQLPlatformManager.ObjectPropertyDescriptors,
                      new ExtraGridColumn(new StringResource(typeof(Properties.Resources), nameof(Properties.Resources.TableName)), "TableName"),
                      new ExtraGridColumn(new StringResource(typeof(Properties.Resources), nameof(Properties.Resources.RefTableName)), "ReferenceTableName"))
        {
        }
    }
}
