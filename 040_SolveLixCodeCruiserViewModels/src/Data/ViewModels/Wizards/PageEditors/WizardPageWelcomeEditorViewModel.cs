/*
 * Marks the welcome page editor as a document area and wizard page editor, adding no members of
 * its own.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class WizardPageWelcomeEditorViewModel :
        DocumentAreaViewModel
        ,  IWizardPageEditorViewModel
    {
    }
}
