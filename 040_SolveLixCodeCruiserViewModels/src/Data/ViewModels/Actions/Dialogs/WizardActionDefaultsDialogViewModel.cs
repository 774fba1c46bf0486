/*
 * Builds an OK/Cancel dialog listing a wizard's default inputs, one row each, with a row ticked
 * when the current inputs already hold an input for the same member. Rows keep the wizard's own
 * input objects, and CheckedInputs yields those of the ticked rows at the time it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs
{
    /// <summary>
    /// Lists the wizard's default inputs; the ones the action already has are ticked.
    /// </summary>
    public sealed class WizardActionDefaultsDialogViewModel : StandardDialogContentViewModel
    {
        public WizardActionDefaultsDialogViewModel(IDataTypeManager typesManager, IWizard wizard, IEnumerable<IInput> inputs, IDialogCommands commands)
            : base(commands, DialogButtons.OkCancel)
        {
            TypesManager = typesManager;
            // A null inputs argument counts as empty. ToList takes one snapshot, so each row's Any
            // check does not re-enumerate the source.
            var current = (inputs ?? Enumerable.Empty<IInput>()).ToList();
            // Rows match on Member through object.Equals. For example, defaults for members A, B
            // and C with current inputs for A and C give A ticked, B unticked and C ticked.
            Inputs = wizard.DefaultInputs
                           .Select(input => new DefaultInputViewModel(input, current.Any(c => Equals(c.Member, input.Member))))
                           .ToList();
        }

        public IDataTypeManager TypesManager { get; }

        public IReadOnlyList<DefaultInputViewModel> Inputs { get; }

        /// <summary>
        /// The default inputs the user left ticked.
        /// </summary>
        public IEnumerable<IInput> CheckedInputs => Inputs.Where(i => i.IsChecked).Select(i => i.Input);
    }

    /// <summary>
    /// One default input of the wizard with its tick.
    /// </summary>
    public sealed class DefaultInputViewModel : NotifyObject
    {
        private bool _isChecked;

        public DefaultInputViewModel(IInput input, bool isChecked)
        {
            Input = input;
            _isChecked = isChecked;
        }

        public IInput Input { get; }

        /// <summary>
        /// Null when the input has no member.
        /// </summary>
        public string Name => Input.Member?.Name;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // An unchanged value returns early, so no change notice is raised.
                if (_isChecked == value)
                    return;
                _isChecked = value;
                OnPropertyChanged();
            }
        }
    }
}
