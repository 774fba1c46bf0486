using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

/// <summary>
/// Tree item shown on a wizard's pages tab (a page or a pages group).
/// </summary>
public interface IWizardItemViewModel : ITreeItemViewModel
{
}
