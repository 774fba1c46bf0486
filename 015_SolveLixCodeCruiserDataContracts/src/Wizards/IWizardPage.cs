namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    /// <summary>
    /// A page of a wizard, named in the code generated for it.
    /// </summary>
    public interface IWizardPage
    {
        string Name { get; }
    }
}
