/*
 * Ties MSSQL index settings to the generic index settings view model, with no properties or
 * behaviour of its own.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLDataObjectIndexSettingsViewModel : DatabaseDataObjectIndexSettingsViewModel<MSSQLDataObjectIndexSettings>
	{
		public MSSQLDataObjectIndexSettingsViewModel(IDatabaseDataObjectIndexSettings model)
			: base(model)
		{
			
		}
	}
}
