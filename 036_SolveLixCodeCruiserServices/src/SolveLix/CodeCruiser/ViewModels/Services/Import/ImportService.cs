/*
 * Creates an import wizard through the factory, shows it as a modal dialog through the windows
 * service, and returns the solution the wizard produced. Both public methods differ only in which
 * factory method builds the wizard, and both go through ShowWizard.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Services.Import
{
	public sealed class ImportService : IImportService
	{
		#region Constructor

		public ImportService(IImportWizardFactory wizardFactory, IWindowsService windowsService)
		{
			this.WizardFactory = wizardFactory;
			this.WindowsService = windowsService;
		}

		#endregion

		#region Private Properties

		private IImportWizardFactory WizardFactory { get; set; }
		private IWindowsService WindowsService { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Opens a <see cref="ImportWizardViewModel"/> in a dialog.
		/// </summary>
		public Solution CreateNewSolution()
		{
			var wizard = this.WizardFactory.CreateSolutionWizard();
			return this.ShowWizard(wizard);
		}

		private Solution ShowWizard(ImportWizardViewModel wizard)
		{
			var result = this.WindowsService.ShowDialog(wizard);
			// Any result other than OK returns null, so callers must handle a null solution.
			if (result != DialogResult.OK) return null;
			// The wizard's context is read only after the dialog has closed with OK.
			var solution = wizard.Context.GetResult();
			return solution;
		}

		/// <summary>
		/// Opens a <see cref="ImportWizardViewModel"/> in a dialog.
		/// </summary>
		public Solution Import(Solution solution)
		{
			// The given solution is passed to the factory.
			var wizard = this.WizardFactory.ImportWizard(solution);
			return this.ShowWizard(wizard);
		}

		#endregion
	}
}
