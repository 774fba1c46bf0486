/*
 * Wizard buttons, with None as the zero value.
 */
namespace SolveLix.ViewModels.Wizards
{
    public enum WizardButton
    {
        None, 

        Next, 

        Back, 

        OK, 

        Finish, 

        Cancel, 

        Close
    }
}
