/*
 * Creates the dialog for a wizard's action default values, given the data type manager, the
 * IWizard and the inputs to fill.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IWizardActionDefaultsDialogViewModelFactory
    {
        WizardActionDefaultsDialogViewModel Create(IDataTypeManager typesManager, IWizard wizard, IEnumerable<IInput> inputs);
    }
}
