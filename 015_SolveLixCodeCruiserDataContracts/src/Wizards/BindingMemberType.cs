/*
 * Tells whether a binding member is a property or a wizard parameter.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public enum BindingMemberType
    {
        Property = 0,
        WizardParameter = 1,
    }
}
