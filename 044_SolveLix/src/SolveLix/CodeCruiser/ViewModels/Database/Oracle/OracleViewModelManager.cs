/*
 * Plugs the Oracle view-model types into the generic database view-model manager. This lets the
 * base class produce field, object, index, relation, connection, platform, overview and import
 * view-models for this platform. It ties them to OraclePlatformManager.Platform and supplies the
 * display name from resources.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Import;
using SolveLix.Database.Contracts;
using SolveLix.Database.Oracle;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	/// View-model manager that contains implementation of platform-specific view-model.
	/// </summary>
	public sealed class OracleViewModelManager : DatabaseViewModelManager<OracleFieldViewModel, OracleDataObjectSettingsViewModel, OracleDataObjectIndexSettingsViewModel, OracleDataObjectRelationSettingsViewModel, OracleConnectionSettingsViewModel, OraclePlatformSettingsViewModel, OracleSelectedObjectsOverviewViewModel, OracleSelectedRelationsOverviewViewModel, OracleImportPairViewModelConverter> {

		public OracleViewModelManager(IViewModelFactory viewModelFactory, IDatabasePlatformSwitcher platformSwitcher) : base(viewModelFactory, platformSwitcher) {
		}

		public override DatabasePlatform Platform {
			get { return OraclePlatformManager.Platform; }
		}

		protected override string GetPlatformDisplayName() {
			return Properties.Resources.PlatformName;
		}

		#region Images
		/// <summary>
		/// The group against which OracleImageValuePairs resolves short image names such as table
		/// or column-identity.
		/// </summary>
		public readonly static ImageGroupName ImageGroup = new ImageGroupName("db-oracle");
		#endregion
	}
}
