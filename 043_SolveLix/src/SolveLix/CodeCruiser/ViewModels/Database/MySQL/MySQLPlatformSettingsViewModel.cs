/*
 * Platform settings view model for MySQL that adds no members; it passes the model to the base,
 * typed to MySQLConnectionSettings.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLPlatformSettingsViewModel : DatabasePlatformSettingsViewModel<MySQLConnectionSettings>
    {
        public MySQLPlatformSettingsViewModel(IDatabaseConnectionSettings model)
            : base(model)
        {

        }
    }
}
