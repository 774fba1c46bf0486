/*
 * Binds a finish page and its view model to the shared wizard page property set. It adds no
 * properties of its own, so everything shown comes from WizardPageProperties.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.ViewModels.EditorAttributes;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed class FinishWizardPageProperties : WizardPageProperties<FinishWizardPage, FinishWizardPageViewModel>
    {
        #region UI Properties

        #endregion
    }
}
