/*
 * Looks up the properties view model for one property control within a given wizard view model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    public interface IControlPropertiesViewModelService
    {
        IControlPropertiesViewModel GetViewModel(WizardViewModel wizard, PropertyControlViewModel control);
    }
}
