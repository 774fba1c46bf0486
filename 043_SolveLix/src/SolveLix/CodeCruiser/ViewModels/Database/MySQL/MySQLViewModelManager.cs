/*
 * Specializes the generic DatabaseViewModelManager with the nine MySQL view-model and converter
 * types, so the base class works with MySQL types throughout. The manager itself only supplies the
 * platform identity and a localized display name. The view-model factory and platform switcher are
 * handed to the base constructor.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties;
using SolveLix.Database.Contracts;
using SolveLix.Database.MySQL;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

public sealed class MySQLViewModelManager : DatabaseViewModelManager<
    MySQLFieldViewModel,
    MySQLDataObjectSettingsViewModel,
    MySQLDataObjectIndexSettingsViewModel,
    MySQLDataObjectRelationSettingsViewModel,
    MySQLConnectionSettingsViewModel,
    MySQLPlatformSettingsViewModel,
    MySQLSelectedObjectsOverviewViewModel,
    MySQLSelectedRelationsOverviewViewModel,
    MySQLImportPairViewModelConverter>
{
    /// <summary>
    /// Static readonly, so one group name instance is created per process and shared by all users.
    /// </summary>
    public static readonly ImageGroupName ImageGroup = new("db-MySQL");

    private readonly IViewModelFactory _viewModelFactory;

    public MySQLViewModelManager(IViewModelFactory viewModelFactory, IDatabasePlatformSwitcher platformSwitcher) : base(viewModelFactory, platformSwitcher)
    {
        _viewModelFactory = viewModelFactory;
    }

    /// <summary>
    /// Reads the value from MySQLPlatformManager, so this manager and the platform manager always
    /// report the same platform.
    /// </summary>
    public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    protected override string GetPlatformDisplayName()
    {
        // Resources.PlatformName looks the string up on each call using Resources.Culture. When
        // Culture is null, the lookup falls back to the current UI culture.
        return Resources.PlatformName;
    }
}
