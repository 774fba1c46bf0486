/*
 * Builds the editor view models of one database platform for the views. Each Create method asks
 * the injected IViewModelFactory for a factory interface closed over one of the subclass's type
 * arguments, then hands that factory the model. A platform therefore only has to register its
 * factories and derive from this class with its own view model types. The connection settings
 * editor also receives the platform manager that the platform switcher returns for Platform.
 * Subclasses supply Platform and the display name; nothing is cached, so every call resolves its
 * factory again.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Common;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management
{
    /// <summary>
    /// Base of the platform managers: builds each editor through the platform's registered factory
    /// for the view model type given as type argument.
    /// </summary>
    public abstract class DatabaseViewModelManager<TFieldViewModel, TDataObjectSettingsViewModel, TDataObjectIndexSettingsViewModel, TDataObjectRelationSettingsViewModel,
        TConnectionSettingsViewModel, TDatabasePlatformSettingsViewModel, TImportObjectsOverviewViewModel, TImportRelationsOverviewViewModel, TImportPairViewModelConverter> : IDatabaseViewModelManager
        where TFieldViewModel : IDatabaseFieldViewModel
        where TDataObjectSettingsViewModel : IDatabaseDataObjectSettingsViewModel
        where TDataObjectIndexSettingsViewModel : IDatabaseDataObjectIndexSettingsViewModel
        where TDataObjectRelationSettingsViewModel : IDatabaseDataObjectRelationSettingsViewModel
        where TConnectionSettingsViewModel : IDatabaseConnectionSettingsViewModel
        where TDatabasePlatformSettingsViewModel : IDatabasePlatformSettingsViewModel
        where TImportObjectsOverviewViewModel : SelectedObjectsOverviewViewModel
        where TImportRelationsOverviewViewModel : SelectedRelationsOverviewViewModel
        where TImportPairViewModelConverter : IImportPairViewModelConverter, new()
    {
        /// <summary>
        /// Both services are stored without checks; a null one only surfaces when a Create method
        /// first uses it.
        /// </summary>
        protected DatabaseViewModelManager(IViewModelFactory viewModelFactory, IDatabasePlatformSwitcher platformSwitcher)
        {
            ViewModelFactory = viewModelFactory;
            PlatformSwitcher = platformSwitcher;
        }

        private IViewModelFactory ViewModelFactory { get; }

        /// <summary>
        /// Only the connection settings Create uses it, to look up the platform manager of
        /// Platform.
        /// </summary>
        private IDatabasePlatformSwitcher PlatformSwitcher { get; }

        /// <summary>
        /// Each subclass fixes this value; it keys both the platform manager lookup and the
        /// decorator.
        /// </summary>
        public abstract DatabasePlatform Platform { get; }

        /// <summary>
        /// Name of the highlighting definition of the SQL editors ("Sql.xml" of the views).
        /// </summary>
        public string SyntaxHighlighting => "Sql";

        protected abstract string GetPlatformDisplayName();

        /// <summary>
        /// Builds a new decorator on each call, pairing Platform with the subclass's display name;
        /// DatabaseViewModelSwitcher.GetPlatformList calls this for every registered manager.
        /// </summary>
        public DatabasePlatformDecorator CreatePlatformDecorator() => new DatabasePlatformDecorator(Platform, GetPlatformDisplayName());

        /// <summary>
        /// The new() constraint lets this build a fresh converter on each call, so callers never
        /// share one.
        /// </summary>
        public IImportPairViewModelConverter GetImportConverter() => new TImportPairViewModelConverter();

        /// <summary>
        /// The connection editor tests connections through this platform's manager.
        /// </summary>
        public IDatabaseConnectionSettingsViewModel Create(IDatabaseConnectionSettings model)
            => ViewModelFactory.GetFactory<IConnectionSettingsViewModelFactory<TConnectionSettingsViewModel>>().Create(model, PlatformSwitcher.Get(Platform));

        public IDatabasePlatformSettingsViewModel CreateSpecific(IDatabaseConnectionSettings model)
            => ViewModelFactory.GetFactory<IDatabasePlatformSettingsViewModelFactory<TDatabasePlatformSettingsViewModel>>().Create(model);

        /// <summary>
        /// For example, with MSSQLDataObjectSettingsViewModel as the type argument this resolves
        /// IDataObjectSettingsViewModelFactory&lt;MSSQLDataObjectSettingsViewModel&gt;, which the
        /// MSSQL registration maps to MSSQLViewModelFactories. With the shown ViewModelFactory, an
        /// unregistered factory makes GetRequiredService throw.
        /// </summary>
        public IDatabaseDataObjectSettingsViewModel Create(IDatabaseDataObjectSettings model)
            => ViewModelFactory.GetFactory<IDataObjectSettingsViewModelFactory<TDataObjectSettingsViewModel>>().Create(model);

        public IDatabaseDataObjectIndexSettingsViewModel Create(IDatabaseDataObjectIndexSettings model)
            => ViewModelFactory.GetFactory<IDataObjectIndexSettingsViewModelFactory<TDataObjectIndexSettingsViewModel>>().Create(model);

        public IDatabaseDataObjectRelationSettingsViewModel Create(IDatabaseDataObjectRelationSettings model)
            => ViewModelFactory.GetFactory<IDataObjectRelationSettingsViewModelFactory<TDataObjectRelationSettingsViewModel>>().Create(model);

        public IDatabaseFieldViewModel Create(IDatabaseFieldSettings field)
            => ViewModelFactory.GetFactory<IFieldViewModelFactory<TFieldViewModel>>().Create(field);

        /// <summary>
        /// The type constraint guarantees that the resolved overview is a
        /// SelectedObjectsOverviewViewModel, so it is returned as the base type without a cast.
        /// </summary>
        public SelectedObjectsOverviewViewModel CreateSelectedObjectsOverviewViewModel()
            => ViewModelFactory.GetFactory<IFactory<TImportObjectsOverviewViewModel>>().Create();

        public SelectedRelationsOverviewViewModel CreateSelectedRelationsOverviewViewModel()
            => ViewModelFactory.GetFactory<IFactory<TImportRelationsOverviewViewModel>>().Create();
    }
}
