/*
 * Implements the tree view model factory for block-region field folders, but both Create overloads
 * throw NotSupportedException, so this factory never yields a view model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BlockRegionFieldsFolderViewModelFactory : ITreeViewModelFactory<BlockRegionFieldsFolderViewModel>
    {
        private readonly IServiceProvider			_provider;



		public BlockRegionFieldsFolderViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        BlockRegionFieldsFolderViewModel ITreeViewModelFactory<BlockRegionFieldsFolderViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model is ignored, and nothing is resolved from the provider before the exception is
        /// thrown.
        /// </summary>
        BlockRegionFieldsFolderViewModel ITreeViewModelFactory<BlockRegionFieldsFolderViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }
    }
}
