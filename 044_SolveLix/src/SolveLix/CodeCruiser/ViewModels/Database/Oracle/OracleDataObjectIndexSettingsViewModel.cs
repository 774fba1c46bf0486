using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	///	View-model that describes index of a database object to represent in UI.
	/// </summary>
	public sealed class OracleDataObjectIndexSettingsViewModel : DatabaseDataObjectIndexSettingsViewModel<OracleDataObjectIndexSettings> {
		/// <summary>
		/// Adds nothing to the base view model; it only fixes the Oracle settings type.
		/// </summary>
		public OracleDataObjectIndexSettingsViewModel(IDatabaseDataObjectIndexSettings model) : base(model) {
		}
	}
}
