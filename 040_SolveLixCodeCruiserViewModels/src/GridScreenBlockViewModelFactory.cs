/*
 * Builds tree view models for grid screen blocks by wrapping a tree item model in a new
 * GridScreenBlockViewModel; only the Create overload that takes a model produces anything, and the
 * parameterless one throws.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class GridScreenBlockViewModelFactory : ITreeViewModelFactory<GridScreenBlockViewModel>
    {
        private readonly IServiceProvider _provider;

        public GridScreenBlockViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; a grid block view model is only built around an
        /// existing model.
        /// </summary>
        GridScreenBlockViewModel ITreeViewModelFactory<GridScreenBlockViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        GridScreenBlockViewModel ITreeViewModelFactory<GridScreenBlockViewModel>.Create(ITreeItemModel model)
        {
            return new GridScreenBlockViewModel((global::SolveLix.CodeCruiser.Data.ScreenBlocks.GridScreenBlock)model);
        }
    }
}
