/*
 * Keeps the model's connection string in step with editable connection fields by sending every
 * edit through an Oracle connection string builder. The constructor seeds the builder from the
 * existing string, or from a fresh builder with PersistSecurityInfo turned on. It writes the
 * builder's result back at once. Each setter then updates the builder and calls Changed, which
 * writes the builder back into the model and raises the notification.
 */
using System.Runtime.CompilerServices;

using Oracle.ManagedDataAccess.Client;

using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle
{
	public sealed class OracleConnectionSettingsViewModel : DatabaseConnectionSettingsViewModel<OracleConnectionSettings> {
		private readonly OracleConnectionStringBuilder _builder;

		public OracleConnectionSettingsViewModel(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager, ICommandFactory commandFactory, IWindowsService windowsService) : base(model, databasePlatformManager, commandFactory, windowsService) {
			if (model.ConnectionString != null) {
				_builder = new OracleConnectionStringBuilder(Model.ConnectionString);
			}
			else {
				_builder = new OracleConnectionStringBuilder() {
					PersistSecurityInfo = true
				};

			}

			Model.ConnectionString = _builder.ConnectionString;
		}

		public bool DatabaseEditable {
			get { return true; }
		}

		public string Server {
			get { return _builder.DataSource; }
			set {
				_builder.DataSource = value;

				Changed();
			}
		}

		public string Database {
			// Database always reads as empty and its setter discards the value. Only the
			// notification is raised; the builder is untouched, so the model string stays the
			// same.
			get { return string.Empty; }
			set {
				Changed();
			}
		}

		public string UserName {
			get { return _builder.UserID; }
			set {
				_builder.UserID = value;

				Changed();
			}
		}

		public string Password {
			get { return _builder.Password; }
			set {
				_builder.Password = value;

				Changed();
			}
		}

		/// <summary>
		/// CallerMemberName fills propertyName with the calling setter's name, for example Server,
		/// so each setter notifies under its own name.
		/// </summary>
		private void Changed([CallerMemberName] string propertyName = null) {
			Model.ConnectionString = _builder.ConnectionString;

			OnPropertyChanged(propertyName);
		}
	}
}
