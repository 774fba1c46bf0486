/*
 * Ties the shared platform settings view model to PostgreSQL connection settings; there is no
 * logic beyond passing the model to the base.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public sealed class PostgreSQLPlatformSettingsViewModel : DatabasePlatformSettingsViewModel<PostgreSQLConnectionSettings>
    {
        public PostgreSQLPlatformSettingsViewModel(IDatabaseConnectionSettings model) : base(model){}
    }
}
