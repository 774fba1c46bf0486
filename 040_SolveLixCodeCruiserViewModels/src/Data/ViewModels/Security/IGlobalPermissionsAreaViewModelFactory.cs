using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security
{
    /// <summary>
    /// IGlobalPermissionsAreaViewModelFactory
    /// </summary>
    public interface IGlobalPermissionsAreaViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        GlobalPermissionsAreaViewModel Create(BaseTreeViewModel parent);
    }
}
