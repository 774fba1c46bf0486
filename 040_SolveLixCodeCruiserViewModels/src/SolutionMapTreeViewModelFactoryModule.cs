using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// Pairs every tree view model of this assembly with its model type for the tree view model factory.
    /// </summary>
    internal sealed class SolutionMapTreeViewModelFactoryModule : ITreeViewModelFactoryModule
    {
        public void Register(ITreeViewModelFactoryRegistraction registraction)
        {
            TreeViewModelFactoryHelper.Register(typeof(SolutionMapTreeViewModelFactoryModule).Assembly, registraction);
        }
    }
}
