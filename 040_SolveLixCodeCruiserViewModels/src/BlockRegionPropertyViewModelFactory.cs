/*
 * Implements the tree view model factory for block-region property view models. Both overloads
 * throw NotSupportedException, whatever the input.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BlockRegionPropertyViewModelFactory : ITreeViewModelFactory<BlockRegionPropertyViewModel>
    {
        private readonly IServiceProvider			_provider;



		public BlockRegionPropertyViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        BlockRegionPropertyViewModel ITreeViewModelFactory<BlockRegionPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This throws even for a valid model. Code that builds children through
        /// ITreeViewModelFactory&lt;BlockRegionPropertyViewModel&gt; gets an exception instead of a
        /// view model.
        /// </summary>
        BlockRegionPropertyViewModel ITreeViewModelFactory<BlockRegionPropertyViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }
    }
}
