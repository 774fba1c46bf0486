/*
 * Creates the pages tab of a wizard and accepts any BaseTreeViewModel as its parent.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPagesWizardTabViewModelFactory
    {
        PagesWizardTabViewModel Create(BaseTreeViewModel parent);
    }
}
