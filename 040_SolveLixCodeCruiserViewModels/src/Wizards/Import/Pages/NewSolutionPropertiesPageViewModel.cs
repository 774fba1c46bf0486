/*
 * Backs the classic wizard page where a new solution's name, module name, database platform and
 * default culture are entered, storing each value straight on the wizard context. Setting the
 * solution name also overwrites the module name. Initialize switches the wizard to the classic
 * type and preselects PostgreSQL when the platform list contains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.Database.Contracts;
using SolveLix.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Registered as a scoped, factory-resolved type, both as itself and as the shared wizard page
    /// base type.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    [ResolveDependency(typeof(NewSolutionPropertiesPageViewModel), typeof(NewSolutionPropertiesPageViewModel))]
    [ResolveDependency(typeof(NewSolutionPropertiesPageViewModel), typeof(SolveLix.ViewModels.Wizards.WizardPageViewModel<string, ImportWizardContext, ImportWizardContextChangedEventArgs>))]
    public sealed class NewSolutionPropertiesPageViewModel : ImportWizardPageViewModel
    {
        #region Private properties

        private IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; }

        private ILocalizationService LocalizationService { get; }

        #endregion

        /// <summary>
        /// Passing ImportWizardType.Classic means GetIsVisible shows this page only while
        /// Context.WizardType is Classic, and true marks it as a step-by-step page.
        /// </summary>
        public NewSolutionPropertiesPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher, ILocalizationService localizationService)
            : base("NewSolutionProperties", Resources.NewSolutionPropertiesPage_Caption, Resources.NewSolutionPropertiesPage_Description, true, ImportWizardType.Classic)
        {
            DatabaseViewModelSwitcher = databaseViewModelSwitcher;
            LocalizationService = localizationService;
        }

        #region ImportWizardPageViewModel implementation

        /// <summary>
        /// Gets or sets solution name.
        /// </summary>
        public string SolutionName
        {
            get => Context.SolutionName;

            set
            {
                if (string.IsNullOrEmpty(value)) ThrowsValidationException("Can't be empty");

                // Renaming the solution also resets the module name: entering "Sales" sets both to
                // "Sales", replacing any module name typed earlier, so a custom module name has to
                // be entered after the solution name.
                Context.SolutionName = value;
                Context.ModuleName = value;

                OnPropertyChanged(nameof(SolutionName));
                // ModuleName is announced too because its value on the context was changed by this
                // setter.
                OnPropertyChanged(nameof(ModuleName));
            }
        }

        /// <summary>
        /// Gets or sets module name.
        /// </summary>
        public string ModuleName
        {
            get => Context.ModuleName;

            set
            {
                if (string.IsNullOrEmpty(value)) ThrowsValidationException("Can't be empty");

                Context.ModuleName = value;

                OnPropertyChanged(nameof(ModuleName));
            }
        }

        /// <summary>
        /// Gets or sets database platform.
        /// </summary>
        public DatabasePlatform DatabasePlatform
        {
            get => Context.DatabasePlatform;

            set
            {
                // The load-and-compare page later uses this value to pick the origin database
                // manager and the script transformer.
                Context.DatabasePlatform = value;

                OnPropertyChanged(nameof(DatabasePlatform));
            }
        }

        /// <summary>
        /// Gets or sets default culture - ISO code.
        /// </summary>
        public string DefaultCulture
        {
            get => Context.DefaultCulture;

            set
            {
                // Not validated here; the load-and-compare page passes it to
                // CultureInfo.GetCultureInfo as the target culture for translation.
                Context.DefaultCulture = value;

                OnPropertyChanged(nameof(DefaultCulture));
            }
        }

        /// <summary>
        /// Gets platform list.
        /// </summary>
        public IEnumerable<DatabasePlatformDecorator> DatabasePlatforms => DatabaseViewModelSwitcher.GetPlatformList();

        /// <summary>
        /// Gets culture list.
        /// </summary>
        public IEnumerable<LocalizationCulture> Cultures => LocalizationService.Cultures;

        /// <summary>
        /// Initializes step by step page.
        /// </summary>
        /// <param name="editable"></param>
        public override void Initialize(ImportWizardContext context, bool editable)
        {
            base.Initialize(context, editable);

            // Forcing the classic type makes pages that keep the base visibility rule with
            // ImportWizardType.Classic visible, whatever type the context held before.
            Context.WizardType = ImportWizardType.Classic;
            // Matching compares either the platform's own name or the decorator's name with
            // "PostgreSQL", ignoring case, and takes the first hit; DatabasePlatforms calls
            // GetPlatformList anew on each access.
            var postgreSqlPlatform = DatabasePlatforms.FirstOrDefault(item => string.Equals(item.Platform.Name, "PostgreSQL", StringComparison.OrdinalIgnoreCase) || string.Equals(item.Name, "PostgreSQL", StringComparison.OrdinalIgnoreCase));

            // With no match the context keeps its current platform; with a match the property
            // setter stores it and raises the change notification.
            if (postgreSqlPlatform != null) DatabasePlatform = postgreSqlPlatform.Platform;
        }

        #endregion
    }
}
