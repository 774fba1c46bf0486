/*
 * Adds a user-management feature to the first module of a solution map: a data-query folder, a
 * wizard folder, a menu screen group with its screens, and global permissions, all built from
 * descriptors supplied by a template. EnsureUserManagement is the entry point. It first merges
 * duplicate groups. If the feature is already detected, it rebinds the folders and repairs empty
 * wizards. Otherwise it creates the folders and then queries, wizards, screens and permissions, in
 * that order. The name-keyed dictionaries let the descriptor factories resolve earlier results
 * through GetDataObject, GetDataSource and GetWizard. Exceptions become a false result, with an
 * error shown only in interactive mode.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView.Folders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    /// <summary>
    /// Resolved with a scoped lifetime, so the caches and folder fields below persist across calls
    /// made on the same instance within one scope.
    /// </summary>
    [VelveLia.Extensions.DependencyInjection.ResolveFactory(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class UserManagementService : IUserManagementService
    {
        private readonly ModuleViewModel _moduleViewModel;
        private readonly Module _module;
        private readonly IControlSetHolder _controlSetHolder;
        private readonly IControlPropertiesService _controlPropertiesService;
        private readonly IWindowsService _windowsService;
        /// <summary>
        /// Built directly rather than injected; it supplies every descriptor plus the folder and
        /// group names used for lookups and renaming.
        /// </summary>
        private readonly IUserManagementTemplate _template = new UserManagementTemplate();
        /// <summary>
        /// Filled lazily by GetDataObject, keyed by the exact name that was asked for.
        /// </summary>
        private readonly IDictionary<string, IDataObject> _dataObjects = new Dictionary<string, IDataObject>();
        /// <summary>
        /// Holds created queries and template queries that already exist in the module;
        /// GetDataSource checks it before data objects, so a query shadows a data object with the
        /// same name.
        /// </summary>
        private readonly IDictionary<string, CodeCruiser.Data.DataQueries.DataQuery> _dataQueries = new Dictionary<string, CodeCruiser.Data.DataQueries.DataQuery>();
        /// <summary>
        /// The only source GetWizard reads, so screens can reference only wizards that CreateWizard
        /// has registered during this instance's lifetime.
        /// </summary>
        private readonly IDictionary<string, Wizard> _wizards = new Dictionary<string, Wizard>();
        /// <summary>
        /// These three stay null until CreateFolders or EnsureFoldersBound runs, and
        /// EnsureFoldersBound may leave any of them null.
        /// </summary>
        private FolderViewModel _dataQueryFolderViewModel;
        private FolderViewModel _wizardFolderViewModel;
        private ScreenGroupViewModel _screenGroupViewModel;

        public UserManagementService(
            SolutionMapViewModel solutionMapViewModel,
            IControlSetHolder controlSetHolder,
            IControlPropertiesService controlPropertiesService,
            IWindowsService windowsService) {
            // First throws if the map has no ModuleViewModel child; only the first module is ever
            // handled.
            _moduleViewModel = solutionMapViewModel.Children.OfType<ModuleViewModel>().First();
            _module = _moduleViewModel.Model;
            _controlSetHolder = controlSetHolder;
            _controlPropertiesService = controlPropertiesService;
            _windowsService = windowsService;
        }

        public bool AddUserManagement() {
            return EnsureUserManagement(interactive: true);
        }

        public bool HasUserManagement() {
            return IsUserManagementPresent();
        }

        /// <summary>
        /// Defaults to non-interactive, which shows no dialog and returns false on failure without
        /// reporting the error.
        /// </summary>
        public bool EnsureUserManagement(bool interactive = false) {
            try {
                // Collapse any duplicate User Management menu groups before anything else.
                ViewModels.Services.Generation.ScreenGroupDeduplicator
                    .MergeUserManagementGroups(_module);

                // On the already-present path nothing is created except what RepairEmptyWizards
                // rebuilds, and screens or permissions missing from the template are not added.
                if (IsUserManagementPresent()) {
                    EnsureFoldersBound();
                    // A wizard left without pages (a half-finished earlier run) is refilled in place
                    // instead of being skipped as "already present".
                    RepairEmptyWizards();
                    return true;
                }

                if (interactive) {
                    var confirmed = _windowsService.ShowConfirm(
                        Resources.UserManagementConfirmationMessage,
                        Resources.UserManagementCaption);
                    // Declining returns before any folder or model change.
                    if (!confirmed) return false;
                }

                // Must run before the loops, because CreateScreen adds to _screenGroupViewModel
                // without a null check.
                CreateFolders();

                // Order matters: wizards and screens reference the queries and wizards created before them.
                foreach (var descriptor in _template.Queries) CreateDataQuery(descriptor);
                foreach (var descriptor in _template.Wizards) CreateWizard(descriptor);
                foreach (var descriptor in _template.Screens) CreateScreen(descriptor);
                foreach (var descriptor in _template.Permissions) CreatePermission(descriptor);

                // Merge any pre-existing duplicate User Management group into the one we just created.
                ViewModels.Services.Generation.ScreenGroupDeduplicator
                    .MergeUserManagementGroups(_module);

                if (interactive) {
                    _windowsService.ShowMessage(
                        Resources.UserManagementSummaryMessage,
                        Resources.UserManagementCaption);
                }
                return true;
            }
            catch (Exception exception) {
                if (interactive) _windowsService.ShowError(exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Any one of three signs is enough, each compared case-insensitively: a matching menu
        /// group, either of two named screens in any group, or a global permission named
        /// UserManagement.
        /// </summary>
        private bool IsUserManagementPresent()
        {
            if (_module.ScreenGroups.Any(IsUserManagementScreenGroup)) return true;
            if (_module.ScreenGroups.SelectMany(g => g.Screens).Any(s =>
                    string.Equals(s.Name, "UserRoleScreen", StringComparison.OrdinalIgnoreCase)
                 || string.Equals(s.Name, "RolePermissionScreen", StringComparison.OrdinalIgnoreCase))) return true;
            return _module.GlobalPermissions.Permissions.Any(p =>
                string.Equals(p.Name, "UserManagement", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Recognises the User Management menu group regardless of whether the existing module names
        /// it the canonical <c>UserManagement</c> or the legacy <c>UserManagementGroup</c>.
        /// </summary>
        private static bool IsUserManagementScreenGroup(ScreenGroup group)
        {
            if (group == null) return false;
            // The display-name test lets a group with an unrelated Name still match.
            return string.Equals(group.Name, "UserManagement", StringComparison.OrdinalIgnoreCase)
                || string.Equals(group.Name, "UserManagementGroup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(group.DisplayName, "User Management", StringComparison.OrdinalIgnoreCase);
        }

        private void EnsureFoldersBound()
        {
            // Mirror CreateFolders' lookup rather than throwing: the existing User Management group
            // may carry a different internal Name, so it is re-resolved by its known names and
            // display name; a folder that is genuinely absent stays null.
            var existingGroup = _module.ScreenGroups.FirstOrDefault(IsUserManagementScreenGroup);
            var screenGroupFolder = GetTypeFolderViewModel<ScreenGroupViewModel>();
            // Prefers the view model wrapping the very group found in the model; otherwise it
            // falls back to any view model whose group passes the name test, and to null if none
            // does.
            _screenGroupViewModel = screenGroupFolder.Children.OfType<ScreenGroupViewModel>()
                .FirstOrDefault(vm => existingGroup != null && ReferenceEquals(vm.Model, existingGroup))
                ?? screenGroupFolder.Children.OfType<ScreenGroupViewModel>()
                    .FirstOrDefault(vm => IsUserManagementScreenGroup(vm.Model));

            var dataQueryTypeFolder = GetTypeFolderViewModel<DataQueryViewModel>();
            // The folder is matched by the template's display name, not by FolderName; it stays
            // null if absent and is created later only when needed.
            _dataQueryFolderViewModel = dataQueryTypeFolder.Children.OfType<FolderViewModel>()
                .FirstOrDefault(f => string.Equals(f.Properties.Name, _template.FolderDisplayName, StringComparison.OrdinalIgnoreCase));

            var wizardTypeFolder = GetTypeFolderViewModel<WizardViewModel>();
            _wizardFolderViewModel = wizardTypeFolder.Children.OfType<FolderViewModel>()
                .FirstOrDefault(f => string.Equals(f.Properties.Name, _template.FolderDisplayName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reuses a matching folder or group when one exists and adds one otherwise, so a module
        /// with some of the pieces is completed rather than duplicated.
        /// </summary>
        private void CreateFolders()
        {
            var dataQueryTypeFolder = GetTypeFolderViewModel<DataQueryViewModel>();
            _dataQueryFolderViewModel = dataQueryTypeFolder.Children.OfType<FolderViewModel>()
                .FirstOrDefault(f => string.Equals(f.Properties.Name, _template.FolderDisplayName, StringComparison.OrdinalIgnoreCase))
                ?? dataQueryTypeFolder.AddChild<FolderViewModel>();
            // Assigned even to a found folder, so a case-variant match ends up with the template's
            // exact spelling.
            _dataQueryFolderViewModel.Properties.Name = _template.FolderDisplayName;

            var wizardTypeFolder = GetTypeFolderViewModel<WizardViewModel>();
            _wizardFolderViewModel = wizardTypeFolder.Children.OfType<FolderViewModel>()
                .FirstOrDefault(f => string.Equals(f.Properties.Name, _template.FolderDisplayName, StringComparison.OrdinalIgnoreCase))
                ?? wizardTypeFolder.AddChild<FolderViewModel>();
            _wizardFolderViewModel.Properties.Name = _template.FolderDisplayName;

            var screenGroupTypeFolder = GetTypeFolderViewModel<ScreenGroupViewModel>();
            var existingScreenGroup = _module.ScreenGroups.FirstOrDefault(IsUserManagementScreenGroup);
            _screenGroupViewModel = screenGroupTypeFolder.Children.OfType<ScreenGroupViewModel>()
                .FirstOrDefault(vm => existingScreenGroup != null && ReferenceEquals(vm.Model, existingScreenGroup))
                ?? screenGroupTypeFolder.Children.OfType<ScreenGroupViewModel>()
                    .FirstOrDefault(vm => IsUserManagementScreenGroup(vm.Model));
            // A new group is added only when neither lookup found one.
            _screenGroupViewModel ??= screenGroupTypeFolder.AddChild<ScreenGroupViewModel>();
            // Overwriting Name and DisplayName also renames a matched legacy group, for example
            // one called UserManagementGroup, to the template's names.
            _screenGroupViewModel.Properties.Name = _template.FolderName;
            _screenGroupViewModel.Properties.DisplayName = _template.FolderDisplayName;
        }

        /// <summary>
        /// Picks the module's first type folder whose supported children include T; First throws if
        /// there is none.
        /// </summary>
        private TypeFolderViewModel GetTypeFolderViewModel<T>() => _moduleViewModel.Children
            .OfType<TypeFolderViewModel>().First(vm => vm.SupportedChildren.Contains(typeof(T)));

        private void CreateDataQuery(IDataQueryDescriptor descriptor)
        {
            // Skips a query whose name already exists in the module, compared case-insensitively,
            // so a rerun does not duplicate it; the existing query is placed in _dataQueries so
            // GetDataSource still finds it by name.
            var existingQuery = _module.DataQueries.FirstOrDefault(q => string.Equals(q.Name, descriptor.Name, StringComparison.OrdinalIgnoreCase));
            if (existingQuery != null) {
                // A match that is not this concrete DataQuery type is left unregistered, so
                // GetDataSource then falls back to data objects for that name.
                if (existingQuery is CodeCruiser.Data.DataQueries.DataQuery registeredQuery) _dataQueries[descriptor.Name] = registeredQuery;
                return;
            }

            // Reached when the present path ran EnsureFoldersBound and found no query folder; the
            // folder is created only when a query actually has to be added.
            if (_dataQueryFolderViewModel == null) {
                _dataQueryFolderViewModel = GetTypeFolderViewModel<DataQueryViewModel>().AddChild<FolderViewModel>();
                _dataQueryFolderViewModel.Properties.Name = _template.FolderDisplayName;
            }

            // The factory resolves data objects by name through GetDataObject, which throws if a
            // name is unknown.
            var dataQuery = descriptor.Factory.Create(GetDataObject);
            _dataQueryFolderViewModel.AddChild(dataQuery);
            // Keyed by the created query's own Name, whereas the skip path keys by
            // descriptor.Name.
            _dataQueries[dataQuery.Name] = dataQuery;
        }

        private void CreateWizard(IWizardDescriptor descriptor)
        {
            // A wizard already left empty by a partial earlier run is filled in place.
            var existing = _module.Wizards.FirstOrDefault(w =>
                string.Equals(w.Name, descriptor.Name, StringComparison.OrdinalIgnoreCase));
            if (existing != null) {
                // Only StepWizardPage pages count, so a wizard whose pages are all of other types
                // is treated as empty and rebuilt.
                var hasPages = existing.Pages.OfType<StepWizardPage>().Any();
                if (hasPages) {
                    _wizards[descriptor.Name] = existing;
                    return;
                }

                // Childless husk: tear it out of the model and the tree before rebuilding it, so the
                // repaired wizard stands alone instead of leaving a dead empty node beside it.
                _module.Wizards.Remove(existing);
                RemoveWizardViewModel(existing);
            }

            // On the present path this may still be null, since EnsureFoldersBound does not create
            // missing folders.
            EnsureWizardFolderBound();

            // The factory resolves sources through GetDataSource, which is why template queries
            // are registered before any wizard is built.
            var wizard = descriptor.Factory.Create(
                _moduleViewModel.Properties.TypesManager,
                _controlSetHolder.ControlSet,
                _controlPropertiesService,
                GetDataSource);

            _wizardFolderViewModel.AddChild(wizard);
            _wizards[descriptor.Name] = wizard;
        }

        /// <summary>
        /// Runs only on the already-present path; on a complete module every CreateDataQuery and
        /// CreateWizard call finds its item and just registers it.
        /// </summary>
        private void RepairEmptyWizards() {
            // A wizard without pages must be repaired, not merely skipped.
            EnsureWizardFolderBound();
            // The wizard factories resolve template queries by name, so they are registered first.
            foreach (var descriptor in _template.Queries) CreateDataQuery(descriptor);
            foreach (var descriptor in _template.Wizards) CreateWizard(descriptor);
        }

        private void EnsureWizardFolderBound() {
            // Keeps any folder already bound by CreateFolders or EnsureFoldersBound.
            if (_wizardFolderViewModel != null) return;

            var wizardTypeFolder = GetTypeFolderViewModel<WizardViewModel>();
            _wizardFolderViewModel = wizardTypeFolder.Children.OfType<FolderViewModel>()
                .FirstOrDefault(f => string.Equals(f.Properties.Name, _template.FolderDisplayName, StringComparison.OrdinalIgnoreCase))
                ?? wizardTypeFolder.AddChild<FolderViewModel>();
            _wizardFolderViewModel.Properties.Name = _template.FolderDisplayName;
        }

        private void RemoveWizardViewModel(Wizard wizard) {
            var wizardTypeFolder = GetTypeFolderViewModel<WizardViewModel>();

            // A wizard placed in its own folder hangs off that folder, not off the type folder.
            foreach (var folder in wizardTypeFolder.Children.OfType<FolderViewModel>().ToArray()) {
                var childOfFolder = folder.Children.OfType<WizardViewModel>()
                    .FirstOrDefault(child => ReferenceEquals(child.Model, wizard));
                if (childOfFolder != null) folder.Children.Remove(childOfFolder);
            }

            // Also clears a view model sitting directly under the type folder, outside any
            // subfolder.
            var directChild = wizardTypeFolder.Children.OfType<WizardViewModel>()
                .FirstOrDefault(vm => ReferenceEquals(vm.Model, wizard));
            if (directChild != null) wizardTypeFolder.Children.Remove(directChild);
        }

        private void CreateScreen(IScreenDescriptor descriptor)
        {
            // A screen with this name in any group, not only the user-management group, counts as
            // existing and is skipped.
            if (_module.ScreenGroups.SelectMany(g => g.Screens).Any(s => string.Equals(s.Name, descriptor.Name, StringComparison.OrdinalIgnoreCase))) return;

            // GetWizard throws for a wizard that was never registered, and the catch in
            // EnsureUserManagement then turns that into false.
            var screen = descriptor.Factory.Create(GetDataSource, GetWizard);
            _screenGroupViewModel.AddChild(screen);
        }

        private void CreatePermission(IPermissionDescriptor descriptor)
        {
            if (_module.GlobalPermissions.Permissions.Any(p => string.Equals(p.Name, descriptor.Name, StringComparison.OrdinalIgnoreCase))) return;

            // Permissions receive only the data-source resolver, so they can reference queries and
            // data objects but not wizards.
            var permission = descriptor.Factory.Create(GetDataSource);
            // The module view model must have a GlobalPermissionsViewModel child, or First throws.
            var globalPermissionsViewModel = _moduleViewModel.Children
                .OfType<GlobalPermissionsViewModel>().First();
            globalPermissionsViewModel.AddChild(permission);
        }

        private IDataObject GetDataObject(string name)
        {
            if (_dataObjects.TryGetValue(name, out var dataObject)) return dataObject;

            // Uses exact, case-sensitive equality, unlike the case-insensitive checks elsewhere,
            // so asking for customer does not find Customer.
            var resolved = CodeCruiser.Data.ModuleExtensions
                .GetAllDataObjects(_module)
                .FirstOrDefault(o => o.Name == name)
                ?? throw new Exception($"The '{name}' data object was not found");
            // Only names that were found are cached; a missing name throws before reaching this
            // line and is searched again on the next call.
            _dataObjects[name] = resolved;
            return resolved;
        }

        private IDataSource GetDataSource(string name)
        {
            // Registered queries win over data objects; for a name that matches neither, the
            // exception raised is the one from GetDataObject.
            if (_dataQueries.TryGetValue(name, out var dataQuery)) return dataQuery;

            var dataObject = GetDataObject(name);
            if (dataObject != null) return dataObject;

            throw new Exception($"The '{name}' data source was not found");
        }

        private Wizard GetWizard(string name)
        {
            // No fallback to the module's wizard list, so a wizard not passed through CreateWizard
            // on this instance cannot be found.
            if (_wizards.TryGetValue(name, out var wizard)) return wizard;

            throw new Exception($"The '{name}' wizard was not found");
        }
    }
}
