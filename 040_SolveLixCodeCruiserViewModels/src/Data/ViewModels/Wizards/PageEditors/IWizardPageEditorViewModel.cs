namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors
{
    /// <summary>
    /// Document area that edits one wizard page.
    /// </summary>
    public interface IWizardPageEditorViewModel
    {
    }
}
