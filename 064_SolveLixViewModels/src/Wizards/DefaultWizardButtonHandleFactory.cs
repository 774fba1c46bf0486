/*
 * Creates WizardButtonHandle instances bound to a click callback; WizardViewModel uses the shared
 * Instance unless an override supplies another factory.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    public sealed class DefaultWizardButtonHandleFactory : IWizardButtonHandleFactory
    {
        public WizardButtonHandle Create(Action<WizardButton> buttonAction)
        {
            return new WizardButtonHandle(buttonAction);
        }

        public static readonly DefaultWizardButtonHandleFactory Instance = new DefaultWizardButtonHandleFactory();
    }
}
