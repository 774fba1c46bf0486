/*
 * Edits a SQL Server connection string through bindable properties. A SqlConnectionStringBuilder
 * parsed from the model's connection string holds the current values, so each getter reads one
 * keyword from it. Each setter writes that keyword and then calls Changed, which copies the
 * rebuilt string back to the model and raises the property's notification. IsSqlServerAuth has no
 * storage of its own: it is the inverse of IsWinAuth and routes its writes through it.
 */
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLConnectionSettingsViewModel : DatabaseConnectionSettingsViewModel<MSSQLConnectionSettings>
	{
		public MSSQLConnectionSettingsViewModel(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager, ICommandFactory commandFactory, IWindowsService windowsService)
			: base(model, databasePlatformManager, commandFactory, windowsService)
		{
			// The builder is filled once here; after this the getters read only the builder, not
			// the model.
			_builder = new SqlConnectionStringBuilder(model.ConnectionString);
		}

		public bool DatabaseEditable
		{
			get { return true; }
		}

		public string Server
		{
			get { return _builder.DataSource; }
			set
			{
				_builder.DataSource = value;

				Changed();
			}
		}

		public string Database
		{
			get { return _builder.InitialCatalog; }
			set
			{
				_builder.InitialCatalog = value;

				Changed();
			}
		}

		public bool IsWinAuth
		{
			get { return _builder.IntegratedSecurity; }
			set
			{
				_builder.IntegratedSecurity = value;

				Changed();
				// Changed reports only "IsWinAuth", so the derived IsSqlServerAuth is notified by
				// hand to keep both radio-style bindings in step.
				OnPropertyChanged("IsSqlServerAuth");
			}
		}


		public bool IsSqlServerAuth
		{
			get { return !IsWinAuth; }
			// Writing false here sets IntegratedSecurity to true, and raises both notifications
			// through the IsWinAuth setter.
			set { IsWinAuth = !value; }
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
		/// propertyName is filled by the compiler with the calling setter's name, e.g. "Server", so
		/// each setter refreshes its own binding.
		/// </summary>
		private void Changed([CallerMemberName] string propertyName = null)
		{
			// when a system is developed in development scenarios 
			SqlConnectionStringBuilder newCon = new SqlConnectionStringBuilder(_builder.ConnectionString);
			// A DataSource of "." (the local default instance) sets TrustServerCertificate on the
			// builder.
			if(newCon.DataSource == ".")
			{
				_builder.TrustServerCertificate = true;
			}
			Model.ConnectionString = newCon.ConnectionString;
			OnPropertyChanged(propertyName);
		}

		private readonly SqlConnectionStringBuilder _builder;
	}
}
