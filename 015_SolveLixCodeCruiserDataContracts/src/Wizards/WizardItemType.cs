/*
 * Kinds of wizard item as read from IWizardItem.Type; None is zero.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public enum WizardItemType
    {
        None = 0,
        Page = 1,
        PageGroup = 2
    }
}
