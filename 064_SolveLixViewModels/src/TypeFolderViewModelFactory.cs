/*
 * Occupies the ITreeViewModelFactory slot for TypeFolderViewModel and stores the injected service
 * provider. Each explicit Create overload, parameterless or taking a tree item model, throws
 * NotSupportedException when called through the interface.
 */
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;
using System;

namespace SolveLix.ViewModels
{
    internal sealed class TypeFolderViewModelFactory : ITreeViewModelFactory<TypeFolderViewModel>
    {
        public TypeFolderViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        TypeFolderViewModel ITreeViewModelFactory<TypeFolderViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        TypeFolderViewModel ITreeViewModelFactory<TypeFolderViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }

        private readonly IServiceProvider _provider;
    }
}
