/*
 * Module hook that adds its model and view model pairs to a factory registration; marked
 * singleton.
 */
namespace SolveLix.ViewModels.TreeView
{
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ITreeViewModelFactoryModule
    {
        void Register(ITreeViewModelFactoryRegistraction registraction);
    }
}
