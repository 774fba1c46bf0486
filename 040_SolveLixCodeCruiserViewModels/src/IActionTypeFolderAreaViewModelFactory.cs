/*
 * Declares a factory contract that builds an ActionTypeFolderAreaViewModel under a given
 * BaseTreeViewModel parent.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IActionTypeFolderAreaViewModelFactory
    {
        ActionTypeFolderAreaViewModel Create(BaseTreeViewModel parent);
    }
}
