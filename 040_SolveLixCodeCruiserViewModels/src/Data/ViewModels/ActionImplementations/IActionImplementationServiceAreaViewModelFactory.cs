using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    /// <summary>
    /// IActionImplementationServiceAreaViewModelFactory
    /// </summary>
    public interface IActionImplementationServiceAreaViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        ActionImplementationServiceAreaViewModel Create(BaseTreeViewModel parent);
    }
}
