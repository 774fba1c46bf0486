using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs
{
	/// <summary>
	/// The list of inputs of an owner (a wizard's default values), one row per input.
	/// </summary>
	public sealed class InputsViewModel : NotifyObject
	{
		public InputsViewModel(ICommandFactory commandFactory, IWindowsService windowsService, IExceptionLogService exceptionService,
		                       IWizardActionDefaultsDialogViewModelFactory wizardDefaultsDialogFactory)
		{
		}

		public ObservableCollection<InputViewModel> Inputs { get; } = new ObservableCollection<InputViewModel>();

		/// <summary>
		/// Shows the inputs <paramref name="getInputs"/> gives at this time; <paramref name="ownDefaults"/>
		/// is set when they are the default values of the wizard <paramref name="getWizard"/> gives.
		/// </summary>
		public void Initialize(ITreeItemViewModel owner, Func<IEnumerable<IInput>> getInputs, bool ownDefaults, Func<IWizard> getWizard)
		{
			Inputs.Clear();
			foreach (var input in getInputs() ?? Enumerable.Empty<IInput>())
				Inputs.Add(new InputViewModel(owner, input));
		}
	}
}
