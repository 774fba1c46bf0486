/*
 * Base argument type carried by the Changed event of wizard contexts.
 */
using System;

namespace SolveLix.ViewModels.Wizards
{
    public class WizardContextChangedEventArgs : EventArgs
    {
    }
}
