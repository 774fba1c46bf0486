using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// IActionTypeFolderAreaViewModelFactory
    /// </summary>
    public interface IActionTypeFolderAreaViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        ActionTypeFolderAreaViewModel Create(BaseTreeViewModel parent);
    }
}
