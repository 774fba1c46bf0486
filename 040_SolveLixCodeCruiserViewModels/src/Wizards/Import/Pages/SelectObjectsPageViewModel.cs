/*
 * Import wizard page that, on forward entry, turns the import manager's compared objects into
 * selection view models through the platform-specific manager and shows them in a new selection
 * overview. System objects are dropped unless app options allow editing them. If nothing is
 * selected yet but at least one item can be selected, the selection dialog opens by itself.
 * Entering backward keeps the earlier overview.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common.Monads;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.TreeView;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Data;
using SolveLix.Database.Contracts;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class SelectObjectsPageViewModel : ImportWizardPageViewModel {
	private IDatabaseViewModelSwitcher _databaseViewModelSwitcher;
	private AppOptions _appSettings;
	private SelectedObjectsOverviewViewModel? _overview;

	public SelectObjectsPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher, AppOptions appSettings)
		: base("SelectObjects", Resources.SelectObjectsPage_Caption, Resources.SelectObjectsPage_Description, true, ImportWizardType.Classic) {
		_databaseViewModelSwitcher = databaseViewModelSwitcher;
		_appSettings = appSettings;
	}

	private IDatabaseViewModelManager Manager { get; set; }

	private ImportPairViewModel[] ComparedObjectsViewModels { get; set; }

	public SelectedObjectsOverviewViewModel? Overview {
		get => _overview;
		private set {
			_overview = value;
			OnPropertyChanged(nameof(Overview));
		}
	}

	public override void Shown(WizardNavigation direction) {
		if (direction == WizardNavigation.Next) {
			// Manager is resolved again on each forward entry, so it follows the current
			// Context.DatabasePlatform.
			Manager = _databaseViewModelSwitcher.Get(Context.DatabasePlatform);
			var all = Manager.GetImportConverter().Create(Context.ImportManager.ComparedObjects);

			if (!_appSettings.EditSystemObjects) {
				all = all.Where(vm => !vm.IsSystem(Context.DatabaseConnectionSettings));
			}

			// The filtered sequence is materialised once, so the overview and the checks below
			// share the same instances.
			ComparedObjectsViewModels = all.ToArray();

			var newOverview = Manager.CreateSelectedObjectsOverviewViewModel();
			newOverview.Initialize(ComparedObjectsViewModels);
			Overview = newOverview;

			// Example: three objects, none selected, one with SelectedEnabled true opens the
			// dialog; if none can be selected, it stays closed.
			if (ComparedObjectsViewModels.All(m => m.Selected == false) &&
				ComparedObjectsViewModels.Any(m => m.SelectedEnabled)) {
				Overview.ShowSelectDialog();
			}
		}

		// The base call runs for every direction, after the list is rebuilt.
		base.Shown(direction);
	}
}
