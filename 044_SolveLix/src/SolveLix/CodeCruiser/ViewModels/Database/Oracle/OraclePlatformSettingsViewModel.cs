using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	///	View-model that describes platform settings of the manager to represent in UI.
	/// </summary>
	public sealed class OraclePlatformSettingsViewModel : DatabasePlatformSettingsViewModel<OracleConnectionSettings> {
		/// <summary>
		/// Adds nothing to the base view model; it only fixes the Oracle connection settings type.
		/// </summary>
		public OraclePlatformSettingsViewModel(IDatabaseConnectionSettings model) : base(model) {
		}
	}
}
