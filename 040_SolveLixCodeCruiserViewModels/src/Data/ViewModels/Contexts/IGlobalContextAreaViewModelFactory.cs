using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    /// <summary>
    /// IGlobalContextAreaViewModelFactory
    /// </summary>
    public interface IGlobalContextAreaViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        GlobalContextAreaViewModel Create(BaseTreeViewModel parent);
    }
}
