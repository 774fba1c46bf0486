/*
 * Creates a new solution or imports into an existing one by showing an import wizard dialog built
 * by the wizard factory. The wizard context's result is returned only when the dialog closes with
 * OK, and null otherwise.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;
using SolveLix.Services.Contracts.Windows;


namespace SolveLix.CodeCruiser.ViewModels.Services.Import
{
	public sealed class ImportService : IImportService
	{
		public ImportService(IImportWizardFactory wizardFactory, IWindowsService windowsService)
		{
			WizardFactory = wizardFactory;
			WindowsService = windowsService;
		}
		IImportWizardFactory WizardFactory { get; set; }
		IWindowsService WindowsService { get; set; }

		public Solution CreateNewSolution()
		{
			var wizard = WizardFactory.CreateSolutionWizard();

			return ShowWizard(wizard);
		}

		private Solution ShowWizard(ImportWizardViewModel wizard)
		{
			return WindowsService.ShowDialog(wizard) == DialogResult.OK ? wizard.Context.GetResult() : null;
		}

		public Solution Import(Solution solution)
		{
			var wizard = WizardFactory.ImportWizard(solution);

			return ShowWizard(wizard);
		}
	}
}
