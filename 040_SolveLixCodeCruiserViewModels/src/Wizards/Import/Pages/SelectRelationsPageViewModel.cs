/*
 * Import wizard page doing for relations what the object selection page does for objects. On
 * forward entry it asks the import manager to compare relations and converts the results into
 * selection view models for the current database platform. It then hands them to a new relations
 * overview. System relations are filtered out unless app options allow editing system objects. The
 * selection dialog opens by itself when none are selected but some can be.
 */
using System.Linq;
using System.ComponentModel.DataAnnotations;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Common.Monads;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.TreeView;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Data;
using SolveLix.Database.Contracts;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class SelectRelationsPageViewModel : ImportWizardPageViewModel
{
	private SelectedRelationsOverviewViewModel? _overview;

	public SelectRelationsPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher, AppOptions appSettings)
		: base("SelectRelations", Resources.SelectRelationsPage_Caption, Resources.SelectRelationsPage_Description,
			true, wizardType:ImportWizardType.Classic)
	{
		DatabaseViewModelSwitcher = databaseViewModelSwitcher;
		AppSettings = appSettings;
	}

	private IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; }

	private AppOptions AppSettings { get; }

	private IDatabaseViewModelManager Manager { get; set; }

	private ImportPairViewModel[] ComparedRelationsViewModels { get; set; }
	public SelectedRelationsOverviewViewModel? Overview {
		get => _overview;
		private set {
			_overview = value;
			OnPropertyChanged(nameof(Overview));
		}
	}

	public override void Shown(WizardNavigation direction) {
		if (direction == WizardNavigation.Next) {
			// Relations are compared on each forward entry, before ComparedRelations is read, so
			// the list is fetched fresh each time.
			Context.ImportManager.CompareRelations();
			Manager = DatabaseViewModelSwitcher.Get(Context.DatabasePlatform);

			var all = Manager.GetImportConverter().Create(Context.ImportManager.ComparedRelations);

			if (!AppSettings.EditSystemObjects) {
				all = all.Where(vm => !vm.IsSystem(Context.DatabaseConnectionSettings));
			}

			// Materialised once, so the overview and the selection checks work on the same
			// instances.
			ComparedRelationsViewModels = all.ToArray();
			var newOverview = Manager.CreateSelectedRelationsOverviewViewModel();
			newOverview.Initialize(ComparedRelationsViewModels);
			Overview = newOverview;

			// Example: four relations, none selected, two selectable, opens the dialog; one
			// already selected keeps it closed.
			if (ComparedRelationsViewModels.All(m => m.Selected == false) && ComparedRelationsViewModels.Any(m => m.SelectedEnabled)) {
				Overview.ShowSelectDialog();
			}
		}

		// Runs for both directions; backward entry keeps the previous overview unchanged.
		base.Shown(direction);
	}
}
