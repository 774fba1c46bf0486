namespace SolveLix.CodeCruiser.ViewModels.Wizards.Common;

using SolveLix.ViewModels.Wizards;

/// <summary>
/// Wizard page content for CodeCruiser wizards.
/// </summary>
public sealed class CodeCruiserWizardPageContent : CommonWizardPageContent
{
    /// <summary>
    /// Description defaults to null; both values pass unchanged to the common base.
    /// </summary>
    public CodeCruiserWizardPageContent(string caption, string? description = null)
        : base(caption, description)
    {
    }
}
