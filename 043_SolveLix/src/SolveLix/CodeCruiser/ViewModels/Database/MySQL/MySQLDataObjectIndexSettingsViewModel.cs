/*
 * Index settings view model for MySQL that adds no members; it only types the base to
 * MySQLDataObjectIndexSettings and hands the model on.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLDataObjectIndexSettingsViewModel : DatabaseDataObjectIndexSettingsViewModel<MySQLDataObjectIndexSettings>
    {
        public MySQLDataObjectIndexSettingsViewModel(IDatabaseDataObjectIndexSettings model)
            : base(model)
        {
        }
    }
}
