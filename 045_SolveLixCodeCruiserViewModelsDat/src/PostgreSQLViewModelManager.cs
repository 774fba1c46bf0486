/*
 * Binds the generic database view-model manager to PostgreSQL by closing its base type over the
 * nine PostgreSQL view-model and converter types. It also supplies the platform identity and
 * display name. The base constructor receives the view-model factory and the platform switcher. A
 * static image-group name is exposed for PostgreSQL images.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

public sealed class PostgreSQLViewModelManager :
    DatabaseViewModelManager<
        PostgreSQLFieldViewModel, 
        PostgreSQLDataObjectSettingsViewModel,
        PostgreSQLDataObjectIndexSettingsViewModel,
        PostgreSQLDataObjectRelationSettingsViewModel,
        PostgreSQLConnectionSettingsViewModel,
        PostgreSQLPlatformSettingsViewModel,
        PostgreSQLSelectedObjectsOverviewViewModel,
        PostgreSQLSelectedRelationsOverviewViewModel,
        PostgreSQLImportPairViewModelConverter
    >
{
    /// <summary>
    /// An image group
    /// </summary>
    public static readonly ImageGroupName ImageGroup = new("db-PostgreSQL");

    /// <inheritdoc/>
    public PostgreSQLViewModelManager(IViewModelFactory viewModelFactory, IDatabasePlatformSwitcher platformSwitcher) : base(viewModelFactory, platformSwitcher)
    {
    }

    /// <summary>
    /// Returns the platform value defined by PostgreSQLPlatformManager, so this manager and the
    /// PostgreSQL database layer report the same platform.
    /// </summary>
    public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    /// <summary>
    /// The display name is read from the project's Resources class, not written as a literal here.
    /// </summary>
    protected override string GetPlatformDisplayName()
    {
        return Resources.PlatformName;
    }
}
