/*
 * Declares a contract for building database settings view models from their models. It has one
 * Create overload per settings kind, plus two parameterless builders for the import overviews.
 * Every type parameter is covariant (out) and constrained to its view model interface. So a
 * factory of concrete view models can stand wherever a factory of base types is expected.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management
{
    public interface IDatabasePlatformViewModelFactory<out TFieldViewModel, out TDataObjectSettingsViewModel, out TDataObjectIndexSettingsViewModel, out TDataObjectRelationSettingsViewModel, 
        out TConnectionSettingsViewModel, out TDatabasePlatformSettingsViewModel, out TImportObjectsOverviewViewModel, out TImportRelationsOverviewViewModel> 
            where TFieldViewModel : IDatabaseFieldViewModel where TDataObjectSettingsViewModel : IDatabaseDataObjectSettingsViewModel 
            where TDataObjectIndexSettingsViewModel : IDatabaseDataObjectIndexSettingsViewModel where TDataObjectRelationSettingsViewModel : IDatabaseDataObjectRelationSettingsViewModel 
            where TConnectionSettingsViewModel : IDatabaseConnectionSettingsViewModel where TDatabasePlatformSettingsViewModel : IDatabasePlatformSettingsViewModel 
            where TImportObjectsOverviewViewModel : SelectedObjectsOverviewViewModel where TImportRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
    {
        /// <summary>
        /// Only the connection overload takes the platform manager as well as the settings model.
        /// </summary>
        TConnectionSettingsViewModel Create(IDatabaseConnectionSettings model, IDatabasePlatformManager databasePlatformManager);
        /// <summary>
        /// Takes the same argument type as the connection Create overload but returns the
        /// platform-specific settings view model. It needs its own name because C# cannot overload
        /// on return type alone.
        /// </summary>
        TDatabasePlatformSettingsViewModel CreateSpecific(IDatabaseConnectionSettings model);
        TDataObjectSettingsViewModel Create(IDatabaseDataObjectSettings model);
        TDataObjectIndexSettingsViewModel Create(IDatabaseDataObjectIndexSettings model);
        TDataObjectRelationSettingsViewModel Create(IDatabaseDataObjectRelationSettings model);
        TFieldViewModel Create(IDatabaseFieldSettings model);
        TImportObjectsOverviewViewModel CreateImportObjectsOverview();
        TImportRelationsOverviewViewModel CreateImportRelationsOverview();
    }
}
