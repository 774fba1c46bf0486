/*
 * Binds the index settings editor to the PostgreSQL index settings type; the constructor only
 * hands the model to the shared base view model.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public sealed class PostgreSQLDataObjectIndexSettingsViewModel : DatabaseDataObjectIndexSettingsViewModel<PostgreSQLDataObjectIndexSettings>
    {
        public PostgreSQLDataObjectIndexSettingsViewModel(IDatabaseDataObjectIndexSettings model) : base(model) {}
    }
}
