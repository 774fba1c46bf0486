using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Screens;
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
		private readonly IWindowsService _windowsService;
		private readonly IExceptionLogService _exceptionService;
		private readonly IWizardActionDefaultsDialogViewModelFactory _wizardDefaultsDialogFactory;
		private ITreeItemViewModel _owner;
		private Func<IEnumerable<IInput>> _getInputs;
		private bool _ownDefaults;
		private Func<IWizard> _getWizard;

		public InputsViewModel(ICommandFactory commandFactory, IWindowsService windowsService, IExceptionLogService exceptionService,
		                       IWizardActionDefaultsDialogViewModelFactory wizardDefaultsDialogFactory)
		{
			_windowsService = windowsService;
			_exceptionService = exceptionService;
			_wizardDefaultsDialogFactory = wizardDefaultsDialogFactory;
			WizardDefaultsCommand = commandFactory.CreateCommand("WizardDefaults", DoWizardDefaults, CanWizardDefaults);
		}

		public ObservableCollection<InputViewModel> Inputs { get; } = new ObservableCollection<InputViewModel>();

		/// <summary>
		/// Picks which of the wizard's default values the inputs take over (the wizard action
		/// defaults dialog). Not offered for the wizard's own defaults.
		/// </summary>
		public ICustomCommand WizardDefaultsCommand { get; }

		/// <summary>
		/// Shows the inputs <paramref name="getInputs"/> gives at this time; <paramref name="ownDefaults"/>
		/// is set when they are the default values of the wizard <paramref name="getWizard"/> gives.
		/// </summary>
		public void Initialize(ITreeItemViewModel owner, Func<IEnumerable<IInput>> getInputs, bool ownDefaults, Func<IWizard> getWizard)
		{
			_owner = owner;
			_getInputs = getInputs;
			_ownDefaults = ownDefaults;
			_getWizard = getWizard;
			Refresh();
		}

		private void Refresh()
		{
			Inputs.Clear();
			foreach (var input in _getInputs() ?? Enumerable.Empty<IInput>())
				Inputs.Add(new InputViewModel(_owner, input));
		}

		private bool CanWizardDefaults() => !_ownDefaults && _getInputs?.Invoke() is IList<IInput> && _getWizard?.Invoke() != null;

		/// <summary>
		/// The ticked defaults the inputs lack are added as copies; the unticked ones are removed.
		/// </summary>
		private void DoWizardDefaults()
		{
			try
			{
				var inputs = (IList<IInput>)_getInputs();
				var dialog = _wizardDefaultsDialogFactory.Create(_owner.Properties.TypesManager, _getWizard(), inputs);
				if (_windowsService.ShowDialog(dialog) != DialogResult.Ok)
					return;

				foreach (var row in dialog.Inputs)
				{
					var current = inputs.FirstOrDefault(i => Equals(i.Member, row.Input.Member));
					if (row.IsChecked && current == null)
						inputs.Add(row.Input.Clone(new CloneContext()));
					else if (!row.IsChecked && current != null)
						inputs.Remove(current);
				}

				Refresh();
			}
			catch (Exception e)
			{
				_exceptionService.WriteAndShow(e);
			}
		}
	}
}
