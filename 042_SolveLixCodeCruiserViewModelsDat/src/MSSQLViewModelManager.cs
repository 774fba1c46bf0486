/*
 * Registers the MSSQL view model types with the generic database view model manager through its
 * type parameters. It also supplies the platform identity and display name, and defines the image
 * group that the MSSQL icons are resolved in.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Import;
using SolveLix.Database.Contracts;
using SolveLix.Database.MSSQL;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLViewModelManager : DatabaseViewModelManager<MSSQLFieldViewModel, MSSQLDataObjectSettingsViewModel, MSSQLDataObjectIndexSettingsViewModel, MSSQLDataObjectRelationSettingsViewModel, MSSQLConnectionSettingsViewModel, MSSQLPlatformSettingsViewModel, MSSQLSelectedObjectsOverviewViewModel, MSSQLSelectedRelationsOverviewViewModel, MSSQLImportPairViewModelConverter>
	{
		public MSSQLViewModelManager(IViewModelFactory viewModelFactory, IDatabasePlatformSwitcher platformSwitcher)
			: base(viewModelFactory, platformSwitcher)
		{

		}

		public override DatabasePlatform Platform
		{
			// Returns the platform identity held by MSSQLPlatformManager.
			get { return MSSQLPlatformManager.Platform; }
		}

		protected override string GetPlatformDisplayName()
		{
			return Properties.Resources.PlatformName;
		}

		/// <summary>
		/// MSSQLImageValuePairs resolves all of its icon names within this group.
		/// </summary>
		public static readonly ImageGroupName ImageGroup = new ImageGroupName("db-mssql");
	}
}
