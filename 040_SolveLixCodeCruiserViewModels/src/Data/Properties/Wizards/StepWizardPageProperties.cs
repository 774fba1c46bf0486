/*
 * Binds a step page and its view model to the shared wizard page property set. It adds no
 * properties of its own beyond those WizardPageProperties defines.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.ViewModels.EditorAttributes;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed class StepWizardPageProperties : WizardPageProperties<StepWizardPage, StepWizardPageViewModel>
    {
        #region UI Properties

        #endregion
    }
}
