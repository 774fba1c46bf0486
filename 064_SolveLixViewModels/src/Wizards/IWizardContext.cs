/*
 * Wizard context raising Changed with its own event argument type.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    public interface IWizardContext<TContextChanges> where TContextChanges : WizardContextChangedEventArgs
    {
        event EventHandler<TContextChanges> Changed;
    }
}
