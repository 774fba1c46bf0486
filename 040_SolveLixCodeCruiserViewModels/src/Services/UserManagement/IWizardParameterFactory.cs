/*
 * Creates a WizardParameter from no inputs at all.
 */
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardParameterFactory
    {
        WizardParameter Create();
    }
}
