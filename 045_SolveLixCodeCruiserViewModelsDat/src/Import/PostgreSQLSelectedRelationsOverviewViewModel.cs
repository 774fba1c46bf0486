/*
 * Sets up the shared selected-relations overview for PostgreSQL. It passes the platform's object
 * property descriptors and two extra grid columns: the "TableName" resource header keyed
 * "TableName", and the "RefTableName" resource header keyed "ReferenceTableName".
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Common.Resources;
using SolveLix.Database.PostgreSQL;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    public sealed class PostgreSQLSelectedRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
    {
        public PostgreSQLSelectedRelationsOverviewViewModel(ICommandFactory commandFactory,
            IWindowsService windowsService, ICodeCruiserDialogCommands commands) :
            base(commandFactory, windowsService, commands, PostgreSQLPlatformManager.ObjectPropertyDescriptors,
                new ExtraGridColumn(new StringResource(typeof(Resources), "TableName"), "TableName"),
                new ExtraGridColumn(new StringResource(typeof(Resources), "RefTableName"), "ReferenceTableName"))
        {
        }
    }
}
