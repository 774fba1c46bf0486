namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    /// <summary>
    /// A group of wizard pages and nested groups.
    /// </summary>
    public interface IWizardPagesGroup : IWizardItem
    {
    }
}
