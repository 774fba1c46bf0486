using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs
{
    /// <summary>
    /// IWizardActionDefaultsDialogViewModelFactory
    /// </summary>
    public interface IWizardActionDefaultsDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="typesManager"></param>
        /// <param name="wizard"></param>
        /// <param name="inputs"></param>
        WizardActionDefaultsDialogViewModel Create(IDataTypeManager typesManager, IWizard wizard, IEnumerable<IInput> inputs);
    }
}
