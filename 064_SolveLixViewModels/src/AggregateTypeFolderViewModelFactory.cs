/*
 * Registers as the dependency-injection factory type for AggregateTypeFolderViewModel tree nodes
 * and keeps the service provider it was given. Both explicit Create overloads, with or without a
 * model, throw NotSupportedException, so any caller reaching this factory through the interface
 * receives that exception.
 */
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;
using System;

namespace SolveLix.ViewModels
{
    internal sealed class AggregateTypeFolderViewModelFactory : ITreeViewModelFactory<AggregateTypeFolderViewModel>
    {
        public AggregateTypeFolderViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        AggregateTypeFolderViewModel ITreeViewModelFactory<AggregateTypeFolderViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        AggregateTypeFolderViewModel ITreeViewModelFactory<AggregateTypeFolderViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }

        private readonly IServiceProvider _provider;
    }
}
