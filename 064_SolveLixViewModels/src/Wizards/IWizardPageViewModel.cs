namespace SolveLix.ViewModels.Wizards
{
    /// <summary>
    /// A page of a wizard, as held by its page handle.
    /// </summary>
    public interface IWizardPageViewModel
    {
    }
}
