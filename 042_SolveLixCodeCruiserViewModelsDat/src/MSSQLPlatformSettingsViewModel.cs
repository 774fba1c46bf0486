/*
 * Ties the MSSQL connection settings to the generic platform settings view model, adding no
 * properties or behaviour.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLPlatformSettingsViewModel : DatabasePlatformSettingsViewModel<MSSQLConnectionSettings>
	{
		public MSSQLPlatformSettingsViewModel(IDatabaseConnectionSettings model)
			: base(model)
		{

		}
	}
}
