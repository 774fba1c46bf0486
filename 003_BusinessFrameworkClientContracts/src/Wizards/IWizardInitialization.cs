/*
 * Non-generic base for wizard initializations; it carries only a Name.
 */
namespace BusinessFramework.Client.Contracts.Wizards
{
    public interface IWizardInitialization
    {
        string Name { get; }
    }
}
