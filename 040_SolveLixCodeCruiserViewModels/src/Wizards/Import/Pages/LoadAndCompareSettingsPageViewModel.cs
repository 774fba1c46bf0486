using System.Net.Http;
using System.Runtime.CompilerServices;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Database.Contracts;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Registered scoped, as itself and as an import wizard page.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    [ResolveDependency(typeof(LoadAndCompareSettingsPageViewModel), typeof(LoadAndCompareSettingsPageViewModel))]
    [ResolveDependency(typeof(LoadAndCompareSettingsPageViewModel), typeof(SolveLix.ViewModels.Wizards.WizardPageViewModel<string, ImportWizardContext, ImportWizardContextChangedEventArgs>))]
    public sealed class LoadAndCompareSettingsPageViewModel : ImportWizardPageViewModel
    {
        #region Private properties

        /// <summary>
        /// Used only to read whether system objects may be edited.
        /// </summary>
        private AppOptions AppSettingsService { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Init new instance of LoadAndCompareSettingsPageViewModel.
        /// </summary>
        public LoadAndCompareSettingsPageViewModel(AppOptions appSettingsService) : base("LoadAndCompareSettings", Resources.LoadAndCompareSettingsPage_Caption, Resources.LoadAndCompareSettingsPage_Description, true, ImportWizardType.Classic)
        {
            AppSettingsService = appSettingsService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes a wizard's "shown" action
        /// </summary>
        /// <param name="direction"></param>
        public override void Shown(WizardNavigation direction)
        {
            if (direction == WizardNavigation.Back || direction == WizardNavigation.Next)
            {
                // Import is initialized on both Previous and Next arrival, so
                // ImportManager.Settings exists before the bound properties below read it.
                Context.InitializeImport();
            }

            base.Shown(direction);
        }

        #endregion

        #region Public properties

        #region Entity

        /// <summary>
        /// Gets or sets flag - use singular entity names.
        /// </summary>
        public bool EntityNamesToSingular
        {
            // Settings here are read and written directly on Context.ImportManager.Settings and
            // are not held on the page, so they are lost whenever InitializeImport replaces the
            // manager.
            get => Context.ImportManager.Settings.EntityNamesToSingular;

            set
            {
                Context.ImportManager.Settings.EntityNamesToSingular = value;
                OnPropertyChanged(nameof(EntityNamesToSingular));
            }
        }

        /// <summary>
        /// Gets or sets flag - translate display names.
        /// </summary>
        public bool TranslateDisplayNames
        {
            get => Context.ImportManager.Settings.TranslateDisplayNames;

            set
            {
                Context.ImportManager.Settings.TranslateDisplayNames = value;
                OnPropertyChanged(nameof(TranslateDisplayNames));
            }
        }

        #endregion
        
        #region Objects selection

        /// <summary>
        /// Gets or sets flag - automatically check new data objects.
        /// </summary>
        public bool AutoCheckDataObjects
        {
            get => Context.ImportManager.Settings.AutoCheckDataObjects;

            set
            {
                Context.ImportManager.Settings.AutoCheckDataObjects = value;
                OnPropertyChanged(nameof(AutoCheckDataObjects));
            }
        }

        /// <summary>
        /// Gets or sets flag - automatically check new relations.
        /// </summary>
        public bool AutoCheckRelations
        {
            get => Context.ImportManager.Settings.AutoCheckRelations;

            set
            {
                Context.ImportManager.Settings.AutoCheckRelations = value;
                OnPropertyChanged(nameof(AutoCheckRelations));
            }
        }

        #endregion

        #region WizardPageViewModel implementation

        /// <summary>
        /// Returns true if user can move to a specific direction.
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public override bool GoFurther(WizardNavigation direction)
        {
            return direction == WizardNavigation.Back;
        }

        #endregion

        #region System objects

        /// <summary>
        /// Gets - can edit system objects.
        /// </summary>
        public bool CanEditSystemObjects => AppSettingsService.EditSystemObjects;

        /// <summary>
        /// Gets or sets flag - apply system objects.
        /// </summary>
        public bool ApplySystemObjects
        {
            get => Context.ImportManager.Settings.ApplySystemObjects;

            set
            {
                Context.ImportManager.Settings.ApplySystemObjects = value;
                OnPropertyChanged(nameof(ApplySystemObjects));
            }
        }

        /// <summary>
        /// Gets flag - can apply system objects.
        /// </summary>
        public bool CanApplySystemObjects => Context.DatabasePlatformManager.Features.SystemInitialization;

        #endregion
        #endregion
    }
}
