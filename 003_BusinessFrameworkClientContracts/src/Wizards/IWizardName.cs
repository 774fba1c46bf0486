/*
 * Base contract for wizard names; it exposes the name string.
 */
namespace BusinessFramework.Client.Contracts.Wizards
{
    public interface IWizardName
    {
        string Name { get; }
    }
}
