using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Maintaince;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.ViewModels.Services
{
    /// <summary>
    /// Looks items up by full path or by key; both Resolve overloads may return null, so check the
    /// result.
    /// </summary>
    public interface ITreeItemViewModelResolver : ITreeItemModelHolder
    {
        /// <summary>
        /// Absolute path for the full name.
        /// </summary>
        ICustomCommand GotoCommand { get; }

        /// <summary>
        /// Resolves the item based on the full path.
        /// </summary>
        /// <param name="path">The <see cref="ITreeItemModel"/> object full path.</param>
        /// <returns>Returns the resolved ViewModel object.</returns>
        ITreeItemViewModel? Resolve(string path);

        /// <summary>
        /// Resolved the view model based on the provided key.
        /// </summary>
        /// <param name="key">The key for the resolve.</param>
        /// <returns>Returns the <see cref="ITreeItemViewModel"/> object.</returns>
        ITreeItemViewModel? Resolve(TreeItemKey key);


        /// <summary>
        /// Unlike the Resolve overloads, this result is not marked nullable.
        /// </summary>
        IDependenciesItem ResolveDependencies(TreeItemKey key);
    }
}
