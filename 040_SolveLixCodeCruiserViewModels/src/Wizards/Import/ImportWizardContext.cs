/*
 * Holds the settings an import wizard collects (database platform and connection settings,
 * solution and module names, default culture, project directory, AI input file path, wizard type)
 * and builds the solution those settings produce. Each setter reports its change through
 * RaiseChanges, so listeners see both a PropertyChanged notification and the wizard's own Changed
 * event. The constructor seeds values from an existing solution when one is given, or from
 * platform and culture defaults otherwise. InitializeImport creates ResultSolution and an import
 * manager bound to it. GetResult then copies the current settings onto ResultSolution before
 * returning it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.Common.Monads;
using SolveLix.Data;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class ImportWizardContext : WizardContext<ImportWizardContextChangedEventArgs>,
                                              INotifyPropertyChanged
    {
        private DatabasePlatform _databasePlatform;
        private IDatabaseConnectionSettings _databaseConnectionSettings;
        private bool _skipImportObjects;
        private string _defaultCulture;
        private ImportWizardType _wizardType;
        private string _selectedProjectDirectory;
        private Result<string> _aiInputFilePath;

        public ImportWizardContext(ImportWizardMode mode,
                                   CodeCruiser.Data.Solution originalSolution,
                                   IDatabasePlatformSwitcher databasePlatformSwitcher,
                                   IOriginDatabaseSwitcher originDatabaseSwitcher,
                                   ILocalizationService localizationService,
                                   ISolutionImportService solutionImportService,
                                   ISolutionManager solutionManager,
                                   ImportWizardType wizardType)
        {
            Mode = mode;

            OriginalSolution = originalSolution;

            // These services must be assigned before DatabasePlatform is set below, because that
            // setter calls DatabasePlatformSwitcher.Get.
            DatabasePlatformSwitcher = databasePlatformSwitcher;
            OriginDatabaseSwitcher = originDatabaseSwitcher;
            LocalizationService = localizationService;
            SolutionImportService = solutionImportService;
            SolutionManager = solutionManager;
            WizardType = wizardType;

            // With an existing solution the wizard starts from its names, platform, connection and
            // culture; otherwise the defaults from the platform switcher and localization service
            // apply, and the names keep their "Solution" field initialisers.
            if (originalSolution != null)
            {
                SolutionName = originalSolution.Name;
                ModuleName = originalSolution.Module.Name;

                DatabasePlatform = originalSolution.Module.DefaultConnection.Settings.Platform;
                // Must follow the DatabasePlatform assignment, because that setter replaces
                // DatabaseConnectionSettings with fresh settings from the platform manager and
                // would overwrite the cloned ones.
                DatabaseConnectionSettings = originalSolution.Module.DefaultConnection.Settings.Clone();
                DefaultCulture = originalSolution.Settings.DefaultCulture;
            }
            else
            {
                // Through the setter this also fills DatabasePlatformManager and default
                // DatabaseConnectionSettings for the new-solution path.
                DatabasePlatform = databasePlatformSwitcher.DefaultPlatform;
                DefaultCulture = localizationService.DefaultCultureKey;
            }
        }

        private IDatabasePlatformSwitcher DatabasePlatformSwitcher { get; }
        private IOriginDatabaseSwitcher OriginDatabaseSwitcher { get; }
        private ILocalizationService LocalizationService { get; }
        private ISolutionImportService SolutionImportService { get; }
        private ISolutionManager SolutionManager { get; }

        public DatabasePlatform DatabasePlatform
        {
            get => _databasePlatform;
            // Every assignment, even of the same platform, discards the current connection
            // settings. Listeners receive a DatabaseConnectionSettings change before the
            // DatabasePlatform change.
            set
            {
                _databasePlatform = value;

                DatabasePlatformManager = DatabasePlatformSwitcher.Get(DatabasePlatform);
                DatabaseConnectionSettings = DatabasePlatformManager.CreateConnectionSettings();

                RaiseChanges(ImportWizardContextChanges.DatabasePlatform);
            }
        }

        public IDatabasePlatformManager DatabasePlatformManager { get; private set; }

        public bool SkipImportObjects
        {
            get => _skipImportObjects;
            set
            {
                _skipImportObjects = value;

                RaiseChanges(ImportWizardContextChanges.SkipImportObjects);
            }
        }

        public IDatabaseConnectionSettings DatabaseConnectionSettings
        {
            get => _databaseConnectionSettings;
            set
            {
                _databaseConnectionSettings = value;

                RaiseChanges(ImportWizardContextChanges.DatabaseConnectionSettings);
            }
        }

        public string SolutionName
        {
            get => _solutionName;
            set
            {
                _solutionName = value;

                RaiseChanges(ImportWizardContextChanges.SolutionName);
            }
        }

        public string SelectedProjectDirectory
        {
            get => _selectedProjectDirectory;
            set
            {
                // The only setter that ignores an unchanged value; the others raise a change on
                // every assignment.
                if (_selectedProjectDirectory != value)
                {
                    _selectedProjectDirectory = value;
                    RaiseChanges(ImportWizardContextChanges.SelectedProjectDirectory);
                }
            }
        }

        public Result<string> AiInputFilePath
        {
            get => _aiInputFilePath;
            set
            {
                _aiInputFilePath = value;
                RaiseChanges(ImportWizardContextChanges.AiInputFilePath);
            }
        }

        public ImportWizardType WizardType
        {
            get => _wizardType;
            set
            {
                _wizardType = value;
                RaiseChanges(ImportWizardContextChanges.WizardType);
            }
        }

        public string ModuleName
        {
            get => _moduleName;
            set
            {
                _moduleName = value;

                RaiseChanges(ImportWizardContextChanges.ModuleName);
            }
        }

        public string DefaultCulture
        {
            get => _defaultCulture;
            set
            {
                _defaultCulture = value;

                RaiseChanges(ImportWizardContextChanges.DefaultCulture);
            }
        }

        private CodeCruiser.Data.Solution OriginalSolution { get; }

        public CodeCruiser.Data.Solution ResultSolution { get; private set; }

        public IImportManager ImportManager { get; private set; }

        public ImportWizardMode Mode { get; }

        internal void InitializeImport()
        {
            // The solution must exist before the import manager is created from it. Calling this
            // again replaces both.
            RecreateResultSolution();

            ImportManager = SolutionImportService.CreateManager(ResultSolution,
                                                                DatabaseConnectionSettings);
        }

        private void RecreateResultSolution()
        {
            // The previous result is disposed before being replaced, so nothing should keep using
            // an earlier ResultSolution after a re-initialisation.
            ResultSolution?.Dispose();

            // For an existing solution a fresh copy is loaded from its path and serialization
            // type. Wizard edits to names, connection and culture are applied only later, in
            // GetResult.
            ResultSolution = OriginalSolution == null
                                 ? CreateNewSolution()
                                 : (CodeCruiser.Data.Solution)SolutionManager.Load(OriginalSolution.SolutionPath, OriginalSolution.SerializationType);
        }

        public void ReloadResultSolution()
        {
            // Does nothing before InitializeImport or GetResult has created a result.
            if (ResultSolution == null) return;

            // Path and type are read before Dispose because the reload needs them afterwards.
            var path = ResultSolution.SolutionPath;
            var type = ResultSolution.SerializationType;

            ResultSolution.Dispose();
            ResultSolution = (CodeCruiser.Data.Solution)SolutionManager.Load(path, type);
        }

        private CodeCruiser.Data.Solution CreateNewSolution()
        {
            // Uses SolutionName and DatabaseConnectionSettings as they are at call time.
            var result = (CodeCruiser.Data.Solution)SolutionManager.CreateNewSolution(SolutionName,
                                                                          DatabaseConnectionSettings);

            result.Module.Name = ModuleName;
            result.Settings.DefaultCulture = DefaultCulture;

            // Common resources are reset for the culture looked up from DefaultCulture.
            result.Module.CommonResources.RestoreDefaults(LocalizationService.GetCulture(DefaultCulture));

            return result;
        }

        public CodeCruiser.Data.Solution GetResult()
        {
            //protect against being closed before calling InitializeImport (which should not happen)
            if (ResultSolution == null)
            {
                // Creates the result on demand, so GetResult works even without InitializeImport,
                // though no import manager exists then.
                RecreateResultSolution();
            }

            if (ResultSolution != null)
            {
                // The latest wizard values overwrite whatever the created or loaded solution held.
                // The connection settings object from the context is assigned as is.
                ResultSolution.Name = SolutionName;
                ResultSolution.Module.Name = ModuleName;
                ResultSolution.Module.DefaultConnection.Settings = DatabaseConnectionSettings;
                ResultSolution.Settings.DefaultCulture = DefaultCulture;
            }

            return ResultSolution;
        }

        internal bool IsAiWizard() => WizardType == ImportWizardType.PoweredByAI;

        #region Internal

        /// <summary>
        /// The enum member's name is used as the property name, so each ImportWizardContextChanges
        /// member must be named after its property; for example,
        /// ImportWizardContextChanges.SolutionName notifies "SolutionName".
        /// </summary>
        internal void RaiseChanges(ImportWizardContextChanges change)
        {
            OnPropertyChanged(change.ToString());
            OnChanged(new ImportWizardContextChangedEventArgs(change));
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// These defaults are kept only when no original solution is passed in.
        /// </summary>
        private string _solutionName = "Solution";
        private string _moduleName = "Solution";

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
