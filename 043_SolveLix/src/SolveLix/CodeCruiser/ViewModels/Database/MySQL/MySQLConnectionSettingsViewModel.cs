/*
 * Edits a MySQL connection through a MySqlConnectionStringBuilder, which the constructor seeds
 * either from the model's connection string or from defaults. Each editable property writes into
 * the builder and then calls Changed. Changed copies the builder's rebuilt string back to
 * Model.ConnectionString and raises the change for the calling property. After every edit, the
 * model string and the builder therefore hold the same settings.
 */
using System.Text.RegularExpressions;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;
using MySql.Data.MySqlClient;
using System.Runtime.CompilerServices;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLConnectionSettingsViewModel :
        DatabaseConnectionSettingsViewModel<MySQLConnectionSettings>
    {
        private const uint DefaultPort = 3306;
        private const uint DefaultCommandTimeout = 3600;
        /// <summary>
        /// Matches "host:port", where the host has no colons and the port is digits only; "db:abc"
        /// does not match, so the whole text becomes the server.
        /// </summary>
        private static readonly Regex ServerWithPortRegex = new Regex(@"^([^:]+):([0-9]+)$", RegexOptions.Compiled);

        private readonly MySqlConnectionStringBuilder _builder;

        public MySQLConnectionSettingsViewModel(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager, ICommandFactory commandFactory, IWindowsService windowsService)
            : base(model, databasePlatformManager, commandFactory, windowsService)
        {
            // A blank string starts from utf8, a 3600-second command timeout and
            // PersistSecurityInfo turned on; any other string is parsed into the builder.
            _builder = string.IsNullOrWhiteSpace(model.ConnectionString)
                ? new MySqlConnectionStringBuilder { CharacterSet = "utf8", DefaultCommandTimeout = DefaultCommandTimeout, PersistSecurityInfo=true }
                : new MySqlConnectionStringBuilder(Model.ConnectionString, false);

            // Writes the builder's form of the string back at once, so the model holds it even
            // before any property is edited.
            Model.ConnectionString = _builder.ConnectionString;
        }

        public bool DatabaseEditable
        {
            get { return true; }
        }

        public string Server
        {
            get
            {
                // The port is shown only when it differs from 3306: Server "db" with Port 3307
                // reads "db:3307", and with Port 3306 it reads just "db".
                return _builder.Port != DefaultPort
                    ? $"{_builder.Server}:{_builder.Port}"
                    : _builder.Server;
            }
            set
            {
                var match = ServerWithPortRegex.Match(value);

                if (match.Success)
                {
                    _builder.Server = match.Groups[1].Value;
                    // A port number beyond the uint range makes uint.Parse throw
                    // OverflowException.
                    _builder.Port = uint.Parse(match.Groups[2].Value);
                }
                else
                {
                    // Text without a port resets the port to 3306, so typing "db" after "db:3307"
                    // drops the custom port.
                    _builder.Server = value;
                    _builder.Port = DefaultPort;
                }

                Changed();
            }
        }

        public string Database
        {
            get { return _builder.Database; }
            set
            {
                _builder.Database = value;
                Changed();
            }
        }

        public string UserName
        {
            get { return _builder.UserID; }
            set
            {
                _builder.UserID = value;
                Changed();
            }
        }

        public string Password
        {
            get { return _builder.Password; }
            set
            {
                _builder.Password = value;
                Changed();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, such as "Database", so each setter
        /// raises the change for its own property.
        /// </summary>
        private void Changed([CallerMemberName]string propertyName = null)
        {
            Model.ConnectionString = _builder.ConnectionString;
            OnPropertyChanged(propertyName);
        }
    }
}
