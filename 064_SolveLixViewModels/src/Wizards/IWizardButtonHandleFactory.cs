/*
 * Builds a wizard button handle around an action that takes the button.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    public interface IWizardButtonHandleFactory
    {
        WizardButtonHandle Create(Action<WizardButton> buttonAction);
    }
}
