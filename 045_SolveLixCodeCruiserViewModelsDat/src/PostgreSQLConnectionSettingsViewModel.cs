// ReSharper disable StringLiteralTypo

using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Npgsql;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    /// <summary>
    /// Keeps one NpgsqlConnectionStringBuilder as the working copy of the connection. Every
    /// property setter changes the builder and then copies its output back into
    /// Model.ConnectionString.
    /// </summary>
    public sealed class PostgreSQLConnectionSettingsViewModel : DatabaseConnectionSettingsViewModel<PostgreSQLConnectionSettings>
    {
        public PostgreSQLConnectionSettingsViewModel(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager, ICommandFactory commandFactory, IWindowsService windowsService)
            : base(model, databasePlatformManager, commandFactory, windowsService)
        {
            // An empty or blank stored string starts a new builder with PersistSecurityInfo turned
            // on, and a non-blank string is parsed into the builder.
            if (string.IsNullOrWhiteSpace(model.ConnectionString))
            {
                _builder = new NpgsqlConnectionStringBuilder { PersistSecurityInfo = true };
            }
            else
            {
                _builder = new NpgsqlConnectionStringBuilder(Model.ConnectionString);
            }

            // Writes the string back straight away, so the model holds the builder's own format
            // from the start, even when it began blank.
            Model.ConnectionString = _builder.ConnectionString;
        }

        private const int DefaultPort = 5432;

        #region Fields

        private readonly NpgsqlConnectionStringBuilder _builder;
        /// <summary>
        /// Matches a host with no colon followed by a port of digits. For example, "db:5433" gives
        /// host "db" and port 5433, while "a:b:1" does not match and is stored whole as the host.
        /// </summary>
        private static readonly Regex ServerWithPortRegex = new Regex("^([^:]+):([0-9]+)$", RegexOptions.Compiled);

        #endregion

        #region Implementation
        /// <summary>
        /// Updates the model first and then raises the change for the calling property's name, so
        /// listeners read the current connection string.
        /// </summary>
        private void Changed([CallerMemberName] string propertyName = default(string))
        {
            Model.ConnectionString = _builder.ConnectionString;
            OnPropertyChanged(propertyName);
        }
        #endregion

        #region Properties

        public bool DatabaseEditable => true;

        public string Server
        {
            // The port is shown only when it differs from 5432. Host "db" with port 5433 reads as
            // "db:5433", and with port 5432 it reads as "db".
            get => _builder.Port != DefaultPort ? $"{_builder.Host}:{_builder.Port}" : _builder.Host;
            set
            {
                var m = ServerWithPortRegex.Match(value);
                if (m.Success)
                {
                    _builder.Host = m.Groups[1].Value;
                    // A run of digits too large for an int makes int.Parse throw before Changed
                    // runs.
                    _builder.Port = int.Parse(m.Groups[2].Value);
                }
                else
                {
                    // Leaving out the port resets it to 5432, so entering "db" after "db:5433"
                    // drops the custom port.
                    _builder.Host = value;
                    _builder.Port = DefaultPort;
                }

                Changed();
            }
        }

        public string Database
        {
            get => _builder.Database;
            set
            {
                _builder.Database = value;
                Changed();
            }
        }

        public string UserName
        {
            get => _builder.Username;
            set
            {
                _builder.Username = value;
                Changed();
            }
        }

        public string Password
        {
            get => _builder.Password;
            set
            {
                _builder.Password = value;
                Changed();
            }
        }
        #endregion
    }
}
