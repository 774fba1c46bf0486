/*
 * Fills the ITreeViewModelFactory slot for FolderViewModel and holds the injected service
 * provider. Both explicit Create overloads throw NotSupportedException, whether or not a tree item
 * model is passed, so resolving and calling it raises that exception.
 */
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;
using System;

namespace SolveLix.ViewModels
{
    internal sealed class FolderViewModelFactory : ITreeViewModelFactory<FolderViewModel>
    {
        public FolderViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        FolderViewModel ITreeViewModelFactory<FolderViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        FolderViewModel ITreeViewModelFactory<FolderViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }

        private readonly IServiceProvider _provider;
    }
}
