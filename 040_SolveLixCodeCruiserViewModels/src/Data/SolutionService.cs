/*
 * Holds the currently open solution for the WPF view models and drives its lifecycle through
 * commands built in the constructor: new, open, open recent, save, save as, close, clean-up and
 * synchronize. Every change of the current solution goes through SetValue. SetValue stores the
 * outgoing solution's layout through the observers and can dispose it. InitializeValue then
 * notifies the observers, raises property changes, restores the incoming solution's layout and
 * adds it to the recent list. Loading and saving go to the solution manager, inside the project
 * mutation gate when one is supplied, and dispatcher-bound work is marshalled by RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Services.Audit;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.CodeCruiser.ViewModels.Services.Import;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.ViewModels.TreeView;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Maintaince;
using SolveLix.Common.Cryptography;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Serialization;
using Solution = SolveLix.CodeCruiser.Data.Solution;
using SerializationType = SolveLix.CodeCruiser.Data.Contracts.Solution.SerializationType;
using ConfirmationDialogViewModel = SolveLix.CodeCruiser.ViewModels.Dialogs.ConfirmationDialogViewModel;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// Acts as the view-model solution service, its context and the service-layer solution service
    /// at once, so every consumer reads the same current Value and observer list.
    /// </summary>
    public class SolutionService :
        NotifyObject,
        IViewModelSolutionService,
        IViewModelSolutionServiceContext,
        SolveLix.CodeCruiser.Services.Contracts.ISolutionService
    {
        private readonly IUserManagementServiceFactory _userManagementServiceFactory;
        private readonly SolveLix.Services.Contracts.Windows.IWindowsService _windowsService;
        /// <summary>
        /// Optional; when null, saves and reloads call the solution manager and ReloadCore directly
        /// instead of running through a named mutation.
        /// </summary>
        private readonly SolveLix.CodeCruiser.Services.Contracts.Mcp.IProjectMutationGate? _mutationGate;

        /// <summary>
        /// Builds the export folder as the configured projects path plus the solution name, e.g.
        /// ProjectsPath "D:\Projects" and name "Shop" give "D:\Projects\Shop".
        /// </summary>
        private static string GetDefaultExportPath(SolveLix.CodeCruiser.Data.Contracts.Solution.ISolution solution, ISettingsService settingsService, IConfigurationService configurationService)
        {
            var basePath = GetExportBasePath(settingsService, configurationService);
            return Path.Combine(basePath, solution.Name);
        }

        /// <summary>
        /// The settings service is accepted but not read; only the configuration's ProjectsPath
        /// decides the base folder.
        /// </summary>
        private static string GetExportBasePath(ISettingsService settingsService, IConfigurationService configurationService)
        {
            return configurationService.ProjectsPath;
        }

        /// <summary>
        /// Both dialogService and windowsService have the same window-service type: the first shows
        /// confirmation and clean-up dialogs, the second shows the not-found warnings. Commands are
        /// registered last, so their can-execute lambdas read state that is already assigned.
        /// </summary>
        public SolutionService(
            ICodeCruiserDialogCommands dialogCommands,
            SolveLix.Services.Contracts.Windows.IWindowsService dialogService,
            ICommandFactory commandFactory,
            IOpenDialogService openDialogService,
            ITreeItemViewModelResolver solutionMap,
            ISolutionLayoutService solutionLayoutService,
            ICleanUpDialogViewModelFactory cleanUpDialogViewModelFactory,
            IExceptionJournalService exceptionService,
            ISettingsService settingsService,
            IConfigurationService configurationService,
            IImportService importService,
            SolveLix.CodeCruiser.Services.Contracts.ISolutionManager solutionManager,
            IUserManagementServiceFactory userManagementServiceFactory,
            IEnumerable<ISolutionObserver> observers,
            SolveLix.Services.Contracts.Windows.IWindowsService windowsService,
            ISolutionExportSettingsService exportSettingsService,
            SolveLix.CodeCruiser.Services.Contracts.Mcp.IProjectMutationGate? mutationGate = null)
        {
            _userManagementServiceFactory = userManagementServiceFactory;
            _windowsService = windowsService;
            _mutationGate = mutationGate;
            ExportSettingsService = exportSettingsService;

            // A null observer sequence becomes an empty list, and the sequence is copied, so
            // AddObserver can append without touching the caller's collection.
            Observers = (observers ?? Array.Empty<ISolutionObserver>()).ToList();
            DialogCommands = dialogCommands;
            DialogService = dialogService;
            OpenDialogService = openDialogService;
            SolutionMap = solutionMap;
            SolutionLayoutService = solutionLayoutService;
            CleanUpDialogViewModelFactory = cleanUpDialogViewModelFactory;
            ExceptionService = exceptionService;
            SettingsService = settingsService;
            ConfigurationService = configurationService;
            ImportService = importService;
            SolutionManager = solutionManager;
            RegisterCommands(commandFactory);
        }

        private ICodeCruiserDialogCommands DialogCommands { get; }
        private SolveLix.Services.Contracts.Windows.IWindowsService DialogService { get; }
        private IOpenDialogService OpenDialogService { get; }
        private ITreeItemViewModelResolver SolutionMap { get; }
        private ISolutionLayoutService SolutionLayoutService { get; }
        private ICleanUpDialogViewModelFactory CleanUpDialogViewModelFactory { get; }
        private IExceptionJournalService ExceptionService { get; }
        private ISettingsService SettingsService { get; }
        private IConfigurationService ConfigurationService { get; }
        private IImportService ImportService { get; }
        private SolveLix.CodeCruiser.Services.Contracts.ISolutionManager SolutionManager { get; }
        private ISolutionExportSettingsService ExportSettingsService { get; }
        private List<ISolutionObserver> Observers { get; }

        /// <summary>
        /// The open solution, or null when none is open; it is only replaced through SetValue,
        /// which keeps layout saving, disposal and observer notification in step.
        /// </summary>
        public Solution? Value { get; private set; }
        /// <summary>
        /// Full except while ApplyModuleFromStaging notifies observers, so observers can tell a
        /// module swap from a full solution change.
        /// </summary>
        public SolutionUpdateKind UpdateKind { get; private set; }
        /// <summary>
        /// Passing the same instance does nothing. Otherwise the old solution's layout is saved
        /// first, while Value still points at it, and it is disposed only when disposeOldValue is
        /// true; ReloadCore and DoCleanUp pass false because they put the same instance back
        /// afterwards.
        /// </summary>
        private void SetValue(Solution? value, bool disposeOldValue = true)
        {
            if (Value == value)
                return;

            if (Value != null)
            {
                SaveSolutionLayout();
                if (disposeOldValue)
                {
                    Value.Dispose();
                }
            }

            Value = value;
            InitializeValue();
        }
        /// <summary>
        /// Explicit interface member that exposes the same Value through the contract's ISolution
        /// type.
        /// </summary>
        SolveLix.CodeCruiser.Data.Contracts.Solution.ISolution? SolveLix.CodeCruiser.Services.Contracts.ISolutionService.Value => Value;
        public IViewResourceManager? ResourceManager { get; private set; }
        public bool HasSolution => Value != null;
        public ObservableCollection<string> RecentSolutions => SolutionLayoutService.RecentSolutions;
        public ICommand? NewCommand { get; private set; }
        public ICommand? OpenBinaryCommand { get; private set; }
        public ICommand? OpenYamlProjectCommand { get; private set; }
        public ICommand? OpenRecentCommand { get; private set; }
        public ICommand? SaveAsBinaryCommand { get; private set; }
        public ICommand? SaveAsYamlProjectCommand { get; private set; }
        public ICommand? SaveCommand { get; private set; }
        public ICommand? CloseCommand { get; private set; }
        public ICommand? CleanUpCommand { get; private set; }
        public ICommand? SynchronizeCommand { get; private set; }


        /// <summary>
        /// Reads Value with the null-forgiving operator, so it needs an open solution to produce a
        /// path.
        /// </summary>
        public string? DefaultExportPath => GetDefaultExportPath(Value!, SettingsService, ConfigurationService);




        /// <summary>
        /// Save, Close and Synchronize are enabled only with an open solution, and both Save As
        /// commands only with one that is not new; New and the Open commands are always enabled.
        /// </summary>
        private void RegisterCommands(ICommandFactory commandFactory)
        {
            SaveCommand = commandFactory.CreateCommand("Save", DoSave, () => HasSolution);
            SaveAsBinaryCommand = commandFactory.CreateCommand("SaveAsBinary", () => DoSaveAs(SerializationType.Binary), CanDoSaveAs);
            SaveAsYamlProjectCommand = commandFactory.CreateCommand("SaveAsJsonProject", () => DoSaveAs(SerializationType.Json), CanDoSaveAs);
            OpenBinaryCommand = commandFactory.CreateCommand("OpenBinary", () => DoOpen(SerializationType.Binary));
            OpenYamlProjectCommand = commandFactory.CreateCommand("OpenJsonProject", () => DoOpen(SerializationType.Json));
            OpenRecentCommand = commandFactory.CreateCommand<string>("OpenRecent", DoOpenRecent);
            CloseCommand = commandFactory.CreateCommand("Close", () => CloseSolution(), () => HasSolution);
            NewCommand = commandFactory.CreateCommand("New", DoNew);
            CleanUpCommand = commandFactory.CreateCommand("CleanUpCommand", DoCleanUp, CanCleanUp);
            SynchronizeCommand = commandFactory.CreateCommand("SynchronizeCommand", DoSynchronize, () => HasSolution);
        }

     

        /// <summary>
        /// Closing may show the save, discard or cancel prompt, and a cancel there aborts New
        /// before anything is created. The new solution is saved at once; because it is new, DoSave
        /// turns into a YAML Save As with a folder prompt. If the solution is still marked new
        /// afterwards, for example because that prompt was cancelled, it is dropped again.
        /// </summary>
        private void DoNew()
        {
            if (!CloseSolution())
                return;

            var solution = ImportService.CreateNewSolution();
            if (solution == null)
                return;

            SetValue(solution);
            EnsureUserManagement();

            DoSave();

            if (!HasSolution || Value!.IsNew)
            {
                SetValue(null);
            }
        }

        /// <summary>
        /// Snapshot, import and rebind: on-screen state goes to a fresh temp folder, the import
        /// service builds a new solution from a load of that copy, and the result replaces the
        /// current one. When the import returns null, the current solution stays open and
        /// unchanged.
        /// </summary>
        private void DoSynchronize()
        {
            // The wizard reads the project from its path. The current state is kept as a copy,
            // under the project's name in a folder of its own, and the wizard reads that copy, so
            // the import reads what is on screen while the project itself is written only by Save.
            var copyPath = Path.Combine(Path.GetTempPath(), "CodeCruiser", Guid.NewGuid().ToString("N"), Path.GetFileName(Value!.SolutionPath));
            // The GUID folder keeps each run's copy apart, so an earlier copy under the same
            // project name is not overwritten or reread.
            Directory.CreateDirectory(Path.GetDirectoryName(copyPath)!);
            // The copy uses the same serialization context and type as the open solution; its
            // resources are copied before the solution itself is saved into it.
            using (var copy = SolutionSerialization.CreateForType(Value.GetSerialization().Context, Value.SerializationType, copyPath))
            {
                Value.GetSerialization().CopyResourcesTo(copy);
                copy.Save(Value);
            }

            Solution? solution;
            // The loaded copy is disposed as soon as the import returns, so the imported solution
            // must not depend on it staying open.
            using (var current = (Solution)SolutionManager.Load(copyPath, Value.SerializationType))
            {
                solution = ImportService.Import(current);
            }

            if (solution == null)
                return;

            // The result was loaded from the copy; it stands for the open project again.
            solution.GetSerialization().SetSolutionPath(Value.SolutionPath);
            // SetValue disposes the previous solution and runs the full observer and layout
            // refresh for the imported one.
            SetValue(solution);
        }

        /// <summary>Adds default <c>SYSAUDITLOG</c> entity module DataObjects when missing (e.g. existing client solutions).</summary>
        public void EnsureUserManagement()
        {
            // Runs on the dispatcher thread because the user-management service and the
            // SYSAUDITLOG step may change view-model trees bound to the UI.
            RunOnUiThread(EnsureUserManagementCore);
        }

        private void EnsureUserManagementCore()
        {
            if (!HasSolution)
                return;

            // A new user-management service is created for each call rather than kept in a field.
            _userManagementServiceFactory.Create().EnsureUserManagement();
            EnsureSysAuditLog();
        }


        /// <summary>Adds the <c>SYSAUDITLOG</c> DataObject to the module view model tree, or to the solution module when no tree is available.</summary>
        private void EnsureSysAuditLog()
        {
            if (!HasSolution)
                return;

            // When the resolver is the solution map view model, the DataObject is added through
            // the first ModuleViewModel in its children, which may be null if the tree has none;
            // the fallback below is then skipped.
            if (SolutionMap is SolutionMapViewModel solutionMapViewModel)
            {
                var moduleViewModel = solutionMapViewModel.Children
                    .OfType<ModuleViewModel>()
                    .FirstOrDefault();
                SysAuditLogEnsure.Ensure(moduleViewModel);
                return;
            }

            var module = Value!.Module;
            if (module == null)
                return;

            // Fallback path: avoid duplicate model rows.
            var sysAuditLog = SolveLix.CodeCruiser.Data.DataObjects.SysAuditLogFactory.CreateIfMissing(module);
            if (sysAuditLog == null)
                return;

            if (SolveLix.CodeCruiser.Data.DataObjects.SysAuditLogFactory.Find(module) != null)
                return;

            module.DataObjects.Add(sysAuditLog);
        }

        /// <summary>
        /// The current solution is closed, with its prompt, before any file dialog opens;
        /// cancelling the prompt leaves everything as it was.
        /// </summary>
        private void DoOpen(SerializationType type)
        {
            if (!CloseSolution())
                return;

            string? filter;
            switch (type)
            {
                // Binary projects are picked as a single file, either .ccsx or .ccsb.
                case SerializationType.Binary:
                    filter = OpenDialogService.OpenFile("Open CCSX Project", ".ccsx",
                        "Code Cruiser Project (*.ccsx;*.ccsb)|*.ccsx;*.ccsb");
                    break;
                // JSON (YAML) projects are folders, so a folder picker is used instead of a file
                // dialog.
                case SerializationType.Json:
                    filter = OpenDialogService.OpenFolder("Open YAML Project");
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            // An empty or whitespace result means the dialog was cancelled.
            if (string.IsNullOrWhiteSpace(filter))
                return;

            DoOpen(filter, type);
        }

        /// <summary>
        /// The serialization type is derived from the path itself, since the recent list stores
        /// only paths.
        /// </summary>
        private void DoOpenRecent(string solutionPath)
        {
            var type = SolutionSerialization.GetTypeFromSolutionPath(solutionPath);
            DoOpen(solutionPath, type);
        }

        /// <summary>
        /// Checks that the file or folder exists and shows a warning instead of throwing, so a
        /// stale recent entry or a moved project ends with a message and no solution change.
        /// </summary>
        private void DoOpen(string solutionPath, SerializationType type)
        {
            switch (type)
            {
                case SerializationType.Binary:
                    if (!File.Exists(solutionPath))
                    {
                        _windowsService.ShowWarning($@"Project file '{solutionPath}' was not found",
                            "Failed to Open CCSX Project");
                        return;
                    }

                    break;
                case SerializationType.Json:
                    if (!Directory.Exists(solutionPath))
                    {
                        _windowsService.ShowWarning($@"JSON project folder '{solutionPath}' was not found",
                            "Failed to Open JSON Project");
                        return;
                    }

                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            OpenSolution(solutionPath, type);
        }

        /// <summary>
        /// Does nothing without a solution. A new solution has no location yet, so it is routed to
        /// the YAML Save As folder prompt; an existing one is saved with the manager's defaults for
        /// path and type.
        /// </summary>
        private void DoSave()
        {
            if (!HasSolution)
                return;

            if (Value!.IsNew)
            {
                // New projects are saved as YAML project folders.
                DoSaveAs(SerializationType.Json);
                return;
            }

            SaveSolution();
        }

        /// <summary>
        /// Save As needs an existing, already saved solution; new ones only get the YAML path
        /// through DoSave.
        /// </summary>
        private bool CanDoSaveAs()
        {
            var v = Value;
            return v != null && !v.IsNew;
        }

        /// <summary>
        /// For YAML the export settings are cloned before the save, so the values restored
        /// afterwards are the ones in force before this Save As. For a new solution a second,
        /// optional folder prompt picks a migration source for the generated src tree; cancelling
        /// it leaves migrationPath null. Cancelling the main prompt aborts without saving.
        /// </summary>
        private void DoSaveAs(SerializationType type)
        {
            string? filter;
            string? migrationPath = null;
            // Captured before save so the `CustomCode` staging seed from the next step is not reread by the re-open.
            SolveLix.CodeCruiser.Data.Contracts.Solution.SolutionExportSettings? previousExportSnapshot = null;

            switch (type)
            {
                case SerializationType.Binary:
                    filter = OpenDialogService.SaveFile("Save Project As CCSX", ".ccsx",
                        "Code Cruiser Project (*.ccsx)|*.ccsx", null, "SaveSolution");
                    break;
                case SerializationType.Json:
                    if (HasSolution)
                    {
                        previousExportSnapshot = ExportSettingsService.LoadSettings()?.Clone();
                    }
                    var destYaml = Value!.IsNew;
                    filter = OpenDialogService.OpenFolder(destYaml
                        ? "Select an empty folder for the new YAML project (solution root). The app creates '.project' and module files here—you picked the destination, not CustomCode."
                        : "Select a folder for the project copy (solution root). The app writes '.project' and module files to this location.");
                    if (destYaml)
                    {
                        migrationPath = OpenDialogService.OpenFolder(
                            "Optional: seed '/src' from a previous export: choose that export's generated 'src' (or 'Sources') tree — the same layout as after a full client export. Do not select your CustomCode repository folder; that is configured separately for export. Cancel to skip.");
                    }

                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            if (string.IsNullOrWhiteSpace(filter))
                return;

            // Saves to the chosen location and type, then reloads so observers rebuild from the
            // solution as it now stands after the save.
            SaveSolution(filter, type, migrationPath);
            Reload();

            if (type == SerializationType.Json)
            {
                // Runs only after the reload, so it edits the export settings of the solution that
                // is open after the save.
                FinishYamlSaveAndPersistWorkspaceCustomCode(previousExportSnapshot);
            }
        }




        /// <summary>
        /// After YAML <c>SaveAs</c>: clears the custom code roots from the project export settings and restores
        /// <c>ImportCustomCode</c> from the pre-save snapshot.
        /// </summary>
        private void FinishYamlSaveAndPersistWorkspaceCustomCode(SolveLix.CodeCruiser.Data.Contracts.Solution.SolutionExportSettings? previousExportSnapshot)
        {
            if (!HasSolution || Value!.SerializationType != SerializationType.Json)
                return;

            var after = ExportSettingsService.LoadSettings();
            if (after == null) return;
            after.SetCustomCodeRoots(Array.Empty<string>()); // persisted `Export/CustomCode` stays unset
            if (previousExportSnapshot != null)
            {
                after.ImportCustomCode = previousExportSnapshot.ImportCustomCode;
            }
            ExportSettingsService.SaveSettings(after);
        }

        private bool CanCleanUp()
        {
            return Value != null;
        }

        /// <summary>
        /// A new solution is saved first, which prompts for a folder; if it is still new afterwards
        /// the clean-up is abandoned. After the user confirms, the solution is detached without
        /// disposal so observers release it while the clean-up dialog works on it. The finally
        /// block reattaches it and applies its module from staging even when the dialog throws.
        /// </summary>
        private void DoCleanUp()
        {
            if (Value!.IsNew)
            {
                SaveCommand!.Execute(null!);

            }

            if (Value!.IsNew)
                return;

            // The resource string is passed to string.Format with no arguments, so the message is
            // used as it stands.
            var message = string.Format(Resources.Confirmation_BeforeCleanUp);
            // Offers CleanUp and Cancel, with Cancel as both the default and the cancel choice;
            // only a Positive result goes on.
            var dialog = new ConfirmationDialogViewModel(
                [
                    DialogCommands.CleanUp, 
                    DialogCommands.Cancel
                ],
                message,
                null, DialogCommands.Cancel, DialogCommands.Cancel);

            var dialogResult = DialogService.ShowDialog(dialog);
            if (dialogResult != DialogResult.Positive)
                return;

            var originalSolution = Value!;
            try
            {
                // Setting null without disposal still saves the layout and tells observers there
                // is no solution.
                SetValue(null, false);

                var cleanUpDialogViewModel = CleanUpDialogViewModelFactory.Create(originalSolution!);

                cleanUpDialogViewModel.Start();

                DialogService.ShowDialog(cleanUpDialogViewModel);
            }
            finally
            {
                // Value is null at this point, so this runs InitializeValue again for the original
                // solution, restoring its layout and refreshing observers.
                SetValue(originalSolution);
                (this as IViewModelSolutionService)?.ApplyModuleFromStaging(originalSolution.Module);
            }
        }

        /// <summary>
        /// Normalizes the path and detects its type before opening. Every exception, including a
        /// missing file or folder thrown by OpenSolutionCore, is caught and ignored, so a failed
        /// open leaves the current state silently.
        /// </summary>
        public void Open(string solutionPath)
        {
            try
            {
                solutionPath = NormalizeYamlProjectDirectoryPath(solutionPath);
                var type = SolutionSerialization.GetTypeFromSolutionPath(solutionPath);

                OpenSolution(solutionPath, type);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads and installs the solution straight away, with no close prompt and no same-path
        /// check, so unsaved changes in the current solution are dropped; load errors are logged
        /// and shown.
        /// </summary>
        public void ReOpen(string solutionPath)
        {
            solutionPath = NormalizeYamlProjectDirectoryPath(solutionPath);
            var type = SolutionSerialization.GetTypeFromSolutionPath(solutionPath);
            RunOnUiThread(() =>
            {
                try
                {
                    SetValue((Solution)SolutionManager.Load(solutionPath, type));
                }
                catch (Exception e)
                {
                    ExceptionService.WriteAndShow(e);
                }
            });
        }

        private void OpenSolution(string solutionFilePath, SerializationType type)
        {
            RunOnUiThread(() => OpenSolutionCore(solutionFilePath, type));
        }

        /// <summary>
        /// A missing file or folder throws FileNotFoundException instead of warning. Opening the
        /// already open project, compared as full paths ignoring case, does nothing. Otherwise the
        /// current solution must close first, and a load failure is logged and shown while no
        /// solution stays open.
        /// </summary>
        private void OpenSolutionCore(string solutionFilePath, SerializationType type)
        {
            switch (type)
            {
                case SerializationType.Json:
                    if (!Directory.Exists(solutionFilePath))
                        throw new FileNotFoundException("Solution directory not found", solutionFilePath);

                    break;
                case SerializationType.Binary:
                    if (!File.Exists(solutionFilePath))
                        throw new FileNotFoundException("Solution file not found", solutionFilePath);
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            if (HasSolution &&
                string.Equals(Path.GetFullPath(Value!.SolutionPath), Path.GetFullPath(solutionFilePath),
                    StringComparison.OrdinalIgnoreCase))
                return; // already open

            if (!CloseSolution()) // current solution should be closed 
                return;

            try
            {
                SetValue((Solution)SolutionManager.Load(solutionFilePath, type));
            }
            catch (Exception e)
            {
                ExceptionService.WriteAndShow(e);
            }

        }

        /// <summary>
        /// With a gate, the reload runs as the "ui-reload" mutation and always reports success;
        /// without one it runs directly.
        /// </summary>
        public void Reload()
        {
            if (_mutationGate != null)
            {
                // The reload must not run while another mutation holds the gate.
                _mutationGate.RunMutationSync("ui-reload", () =>
                {
                    RunOnUiThread(ReloadCore);
                    return true;
                });
                return;
            }

            RunOnUiThread(ReloadCore);
        }

        /// <summary>
        /// Runs the action inline when there is no WPF application or dispatcher, or when the
        /// caller is already on the dispatcher thread; otherwise it blocks on Invoke until the
        /// dispatcher has run it, so callers see its effects when it returns.
        /// </summary>
        private static void RunOnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }

            dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// Blank input is returned unchanged; otherwise the trimmed path is made absolute. A path
        /// already ending in ".project" (any case) is kept. Else, e.g. "C:\Work\Shop" becomes
        /// "C:\Work\Shop.project" only if that folder exists.
        /// </summary>
        private static string? NormalizeYamlProjectDirectoryPath(string solutionPath)
        {
            if (string.IsNullOrWhiteSpace(solutionPath))
                return solutionPath;

            var full = Path.GetFullPath(solutionPath.Trim());
            if (full.EndsWith(".project", StringComparison.OrdinalIgnoreCase))
                return full;

            // Users often select the containing folder; the YAML project lives in "{Name}.project".
            var dotProject = full + ".project";
            if (Directory.Exists(dotProject))
                return dotProject;

            return full;
        }

        /// <summary>
        /// Detaching without disposal and reattaching the same instance saves its layout, makes
        /// observers drop and rebuild their view of it, then restores the layout and refreshes the
        /// recent list.
        /// </summary>
        private void ReloadCore()
        {
            var solution = Value;
            SetValue(null, false);
            SetValue(solution);
        }

        /// <summary>
        /// Swaps the open solution's module for the staging one instead of replacing the whole
        /// solution; observers are notified while UpdateKind says LightModuleRefresh, and the
        /// finally block sets it back to Full even if an observer throws. Null input or no open
        /// solution does nothing.
        /// </summary>
        public void ApplyModuleFromStaging(SolveLix.CodeCruiser.Data.Module stagingModule)
        {
            if (Value == null || stagingModule == null)
                return;

            RunOnUiThread(() =>
            {
                UpdateKind = SolutionUpdateKind.LightModuleRefresh;
                try
                {
                    Solution.SetModule(Value!, stagingModule);
                    foreach (var observer in Observers)
                    {
                        observer.UpdateSolution(this);
                    }
                }
                finally
                {
                    UpdateKind = SolutionUpdateKind.Full;
                }
            });
        }


        /// <summary>
        /// The CRC32 string of the solution path is the key under which layouts are saved and
        /// loaded, so a moved project gets a different key; null when no solution is open.
        /// </summary>
        public string? GetSolutionFilePathHash()
        {
            return HasSolution ? Value!.SolutionPath.ToCrc32String() : null;
        }

        /// <summary>
        /// Returns true when nothing is open or the solution was closed, and false only when the
        /// prompt was cancelled; callers use the result to decide whether to go on.
        /// </summary>
        public bool CloseSolution()
        {
            if (!HasSolution)
                return true; // solution is already closed

            if (!CancelIfAlreadyOpenedSolution())
                return false; //cancelled by user

            SetValue(null);
            return true;
        }

        public void AddObserver(ISolutionObserver observer)
        {
            Observers.Add(observer);
        }

        /// <summary>
        /// Asks Save, Discard or Cancel, with Save as the default button. Cancel or any
        /// unrecognized result returns false. Discard returns true without saving; Save runs DoSave
        /// and then returns true, whatever that save did.
        /// </summary>
        private bool CancelIfAlreadyOpenedSolution()
        {
            if (HasSolution)
            {
                var message = string.Format(Resources.Confirmation_CloseUnsavedSolution, Value!.Name);
                var dialog = new ConfirmationDialogViewModel(
                    [
                        DialogCommands.Save, 
                        DialogCommands.Discard, 
                        DialogCommands.Cancel
                    ],
                    message, 
                    null, DialogCommands.Save, DialogCommands.Cancel);

                var result = DialogService.ShowDialog(dialog);
                switch (result)
                {
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.Discard:
                        break;
                    case DialogResult.Save:
                        DoSave();
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// SYSAUDITLOG is ensured before every save so it is part of the written model. A null path
        /// and None type are the defaults DoSave uses for an existing solution; with a gate the
        /// save runs as the "ui-save" mutation.
        /// </summary>
        private void SaveSolution(string? solutionPath = null, SerializationType type = SerializationType.None, string? migrationPath = null)
        {
            EnsureSysAuditLog();
            if (_mutationGate != null)
            {
                _mutationGate.RunMutationSync("ui-save", () => SolutionManager.Save(Value!, solutionPath, type, migrationPath));
                return;
            }
            SolutionManager.Save(Value!, solutionPath, type, migrationPath);
        }

        /// <summary>
        /// New solutions have no stable path and so no layout key, and are skipped. Each observer
        /// writes its part into one shared settings object, which is stored under the path hash.
        /// </summary>
        private void SaveSolutionLayout()
        {
            if (Value!.IsNew)
                return;

            var layout = new SolutionLayoutSettings();
            foreach (var observer in Observers)
            {
                observer.SaveSolutionLayout(layout);
            }

            SolutionLayoutService.SaveSettings(GetSolutionFilePathHash()!, layout);
        }

        /// <summary>
        /// Skipped for new solutions, and when no layout was stored under the path hash; otherwise
        /// each observer gets the same layout together with the solution map.
        /// </summary>
        private void RestoreSolutionLayout()
        {
            if (Value!.IsNew)
                return;

            var layout = SolutionLayoutService.LoadSettings(GetSolutionFilePathHash()!);
            if (layout == null)
                return;

            foreach (var observer in Observers)
            {
                observer.RestoreSolutionLayout(SolutionMap, layout);
            }
        }

        /// <summary>
        /// Only saved solutions, which have a real path, are added to the recent list.
        /// </summary>
        private void SaveRecent()
        {
            if (Value!.IsNew)
                return;

            var path = Value!.SolutionPath;
            SolutionLayoutService.AddRecent(path);
        }

        /// <summary>
        /// Resolves the specified data model object path to a view model object.
        /// <para>Example:</para>
        /// <example>
        /// <code>
        /// var barcodeView = Resolve("Module1\Template1\Barcode");
        /// var barcodeView = Resolve(module.Templates[0].Barcodes[0].Path);
        /// </code>
        /// </example>
        /// </summary>
        public ITreeItemViewModel? Resolve(string path)
        {
            if (!HasSolution)
                return null;
            return SolutionMap.Resolve(path);
        }

        /// <summary>
        /// Same as the path overload, but looks the item up by its tree key.
        /// </summary>
        public ITreeItemViewModel? Resolve(TreeItemKey key)
        {
            if (!HasSolution)
                return null;
            return SolutionMap.Resolve(key);
        }

        /// <summary>
        /// False when no solution is open; otherwise the solution map decides.
        /// </summary>
        public bool Exists(ITreeItemModel model)
        {
            if (!HasSolution)
                return false;
            return SolutionMap.Exists(model);
        }

        /// <summary>
        /// Runs after every change of Value, including to null. The resource manager wrapper is
        /// rebuilt or cleared before observers are notified so they see the matching one. Layout
        /// restore and the recent entry happen only when a solution is present.
        /// </summary>
        private void InitializeValue()
        {
            ResourceManager = Value == null ? null : new ViewResourceManager(Value.ResourceManager);

            foreach (var observer in Observers)
            {
                observer.UpdateSolution(this);
            }

            // The notification uses the method name "InitializeValue" as its property name, so
            // listeners for that name hear of each value change.
            OnPropertyChanged(nameof(InitializeValue));
            OnPropertiesChanged([nameof(HasSolution), nameof(ResourceManager)]);

            if (Value != null)
            {
                RestoreSolutionLayout();

                SaveRecent();
            }
        }


    }
}
