/*
 * Kinds of wizard page: step, welcome or finish, with None as zero.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public enum WizardPageType
    {
        None = 0,
        Step = 1,
        Welcome = 2,
        Finish = 3
    }
}
